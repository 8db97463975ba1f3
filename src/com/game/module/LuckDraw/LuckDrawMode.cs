/*
 * Holds the draw hall's client state and sends its requests. Each Update method replaces one part
 * of the state from a LuckDrawControl reply and raises its UPDATE code through DataUpdate, while
 * the request methods write the module 33 message and send it. Free draw cooldowns are kept as the
 * seconds given in the 33_1 reply plus the server time at which that reply arrived, so the time
 * left is worked out on every read without a timer. The HunXia info from 33_3 must have arrived
 * before a chest can be bought or a goods can count as special.
 */
using System.Collections.Generic;
using System.IO;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.SystemData;
using com.game.module.test;
using Com.Game.Module.Role;
using PCustomDataType;
using Proto;

namespace Com.Game.Module.LuckDraw
{
    /// <summary>
    /// The draw hall (module 33): free draw counts and cooldowns, the featured chest (HunXia),
    /// the spending rank, the draw score and its exchange shop. LuckDrawControl fills it.
    /// </summary>
    public class LuckDrawMode : BaseMode<LuckDrawMode>
    {
        public readonly int UPDATE_INFO = 1;
        public readonly int UPDATE_TODAYID = 2;
        public readonly int UPDATE_ZHENBAOQUAN = 3;
        public readonly int UPDATE_FIRST_TEN_TIMES = 4;
        public readonly int UPDATE_RANK = 5;
        public readonly int UPDATE_EXCHANGE_SHOP = 6;
        public readonly int UPDATE_CHOUJIANG_SCORE = 7;

        /// <summary>The draw ticket shown on the diamond part.</summary>
        private const uint ZhenBaoQuanId = 610255;

        public ChoujiangInfoMsg_33_1 data = new ChoujiangInfoMsg_33_1();
        /// <summary>
        /// Server timestamp stored when the last 33_1 info arrived; the cooldowns in data count
        /// down from it.
        /// </summary>
        private int infoTime;
        public ChoujiangSoulChestInfoMsg_33_3 HunXiaInfo;
        public LuckDrawTypeEnum LuckDrawType;
        public bool IsFirstTenTimes;
        public uint ChoujiangScore;
        public List<PBetExchangeItem> listExchangeInfo = new List<PBetExchangeItem>();
        public List<PDrawRank> RankList = new List<PDrawRank>();
        public uint Time_End;
        public uint Wing_Id;
        public string Player_Name = string.Empty;
        public uint Consume_Money;

        /// <summary>Seconds left before the free gold draw (the 33_1 cooldown less the time since it came).</summary>
        public int GoldFreeCd { get { return Left(data.goldFreeCd); } }

        public int DiamFreeCd { get { return Left(data.diamFreeCd); } }

        private int Left(uint cd)
        {
            // Subtracts the seconds since infoTime from the cooldown and floors the result at 0. A
            // cooldown of 300 received at 1000 gives 180 at 1120, and 0 from 1300 on.
            int left = (int)cd - (ServerTime.Instance.Timestamp - infoTime);
            return left > 0 ? left : 0;
        }

        /// <summary>
        /// Both prices read the first diam entry of their price row from the base data.
        /// </summary>
        public uint GlodNeedsForTheth { get { return BaseDataMgr.instance.GetSysPriceVos(3303).diam[0]; } }

        public uint DiamondNeedsForTenth { get { return BaseDataMgr.instance.GetSysPriceVos(3301).diam[0]; } }

        public int Myzhenbaoquan { get { return Singleton<GoodsMode>.Instance.getGoodsCountInBag(ZhenBaoQuanId); } }

        /// <summary>A free draw is ready: gold (a free count left and no cooldown) or diamond.</summary>
        public override bool ShowTips
        {
            // The gold free draw needs both a count left and an ended cooldown, while the diamond
            // one needs only the ended cooldown.
            get { return (data.goldFreeTimes > 0 && GoldFreeCd <= 0) || DiamFreeCd <= 0; }
        }

        public void StartTips()
        {
            // Asks for the 33_1 info with an empty body; the reply refreshes data and infoTime.
            AppNet.gameNet.send(new MemoryStream(), 33, 1);
        }

        public void LuckDraw(LuckDrawTypeEnum type)
        {
            // The type is recorded before sending, and the 33_2 reply sets it again from its own
            // type.
            LuckDrawType = type;
            MemoryStream msdata = new MemoryStream();
            Module_33.write_33_2(msdata, (byte)type);
            AppNet.gameNet.send(msdata, 33, 2);
        }

        public void GetHunxiaInfo()
        {
            AppNet.gameNet.send(new MemoryStream(), 33, 3);
        }

        public void BuyHunXia()
        {
            // Without the 33_3 info there is no todayId to send, so the purchase is skipped
            // without a message.
            if (HunXiaInfo == null)
            {
                return;
            }
            LuckDrawType = LuckDrawTypeEnum.HunXia;
            MemoryStream msdata = new MemoryStream();
            Module_33.write_33_4(msdata, HunXiaInfo.todayId);
            AppNet.gameNet.send(msdata, 33, 4);
        }

        public void GetExchangeShopInfos()
        {
            AppNet.gameNet.send(new MemoryStream(), 33, 7);
        }

        public void exchange(ushort id, uint goodsId)
        {
            MemoryStream msdata = new MemoryStream();
            Module_33.write_33_8(msdata, id, goodsId);
            AppNet.gameNet.send(msdata, 33, 8);
        }

        /// <summary>A goods of the featured chest (today's or the week's) gets its own popup.</summary>
        public bool isShowSpecial(uint id)
        {
            // False until the 33_3 info has arrived; after that, true for the week's hot goods or
            // any of today's.
            return HunXiaInfo != null && (HunXiaInfo.weekHot == id || HunXiaInfo.todayHot.Contains(id));
        }

        public void UpdateInfo(ChoujiangInfoMsg_33_1 msg)
        {
            data = msg;
            // Stamped on arrival so that GoldFreeCd and DiamFreeCd count down from this moment.
            infoTime = ServerTime.Instance.Timestamp;
            DataUpdate(UPDATE_INFO);
        }

        public void UpdateHunXiaInfo(ChoujiangSoulChestInfoMsg_33_3 msg)
        {
            HunXiaInfo = msg;
            DataUpdate(UPDATE_TODAYID);
        }

        public void UpdateFirstTenTimes(bool first)
        {
            IsFirstTenTimes = first;
            DataUpdate(UPDATE_FIRST_TEN_TIMES);
        }

        public void UpdateRank(ChoujiangRankMsg_33_5 msg)
        {
            Time_End = msg.sec;
            Consume_Money = msg.diam;
            Wing_Id = msg.wing;
            Player_Name = msg.oldFirst;
            RankList = msg.rankList;
            DataUpdate(UPDATE_RANK);
        }

        public void UpdateScore(uint score)
        {
            ChoujiangScore = score;
            DataUpdate(UPDATE_CHOUJIANG_SCORE);
        }

        public void UpdateShop(List<PBetExchangeItem> exchangeItems)
        {
            listExchangeInfo = exchangeItems;
            DataUpdate(UPDATE_EXCHANGE_SHOP);
        }

        /// <summary>The ticket count may have changed after a draw.</summary>
        public void UpdateZhenBaoQuan()
        {
            DataUpdate(UPDATE_ZHENBAOQUAN);
        }
    }
}
