/*
 * Reads each module 33 reply from its stream into its message type and hands it to LuckDrawMode,
 * which raises the matching update for the draw hall's views. Replies that carry a result code
 * show the error and stop when the code is nonzero. Draw and chest replies also open a reward
 * view. The 33_5 handler is the only one where the size of the payload, not the code, picks the
 * message type.
 */
using System.Collections.Generic;
using System.IO;
using com.game;
using com.game.module.GetTrumpEffectView;
using com.game.module.test;
using com.game.Public.Message;
using com.net.interfaces;
using PCustomDataType;
using Proto;

namespace Com.Game.Module.LuckDraw
{
    /// <summary>
    /// The replies of module 33 (the draw hall): fills LuckDrawMode and shows the rewards drawn.
    /// </summary>
    public class LuckDrawControl : BaseControl<LuckDrawControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD("8449", Fun_33_1);
            AppNet.main.addCMD("8450", Fun_33_2);
            AppNet.main.addCMD("8451", Fun_33_3);
            AppNet.main.addCMD("8452", Fun_33_4);
            AppNet.main.addCMD("8453", Fun_33_5);
            AppNet.main.addCMD("8454", Fun_33_6);
            AppNet.main.addCMD("8455", Fun_33_7);
            AppNet.main.addCMD("8456", Fun_33_8);
        }

        private void Fun_33_1(INetData data)
        {
            ChoujiangInfoMsg_33_1 msg = new ChoujiangInfoMsg_33_1();
            msg.read(data.GetMemoryStream());
            Singleton<LuckDrawMode>.Instance.UpdateInfo(msg);
        }

        /// <summary>A draw's result: ten draws show the reward ring, a single draw its one goods.</summary>
        private void Fun_33_2(INetData data)
        {
            ChoujiangDoMsg_33_2 msg = new ChoujiangDoMsg_33_2();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // The draw type from the reply, not the one set when the request was sent, is stored
            // on the mode and decides which view opens.
            LuckDrawTypeEnum type = (LuckDrawTypeEnum)msg.type;
            Singleton<LuckDrawMode>.Instance.LuckDrawType = type;
            // Raised on every successful draw so that the ticket count shown is read again from
            // the bag.
            Singleton<LuckDrawMode>.Instance.UpdateZhenBaoQuan();
            // Ten-draw types show the whole reward list in HunXiaRewardView. Any other type shows
            // only the first reward, and nothing when the list is empty.
            if (type == LuckDrawTypeEnum.GoldTen || type == LuckDrawTypeEnum.DiamTen)
            {
                Singleton<HunXiaRewardView>.Instance.OpenView(msg.reward);
            }
            else if (msg.reward.Count > 0)
            {
                Singleton<CommonGetTreasureView>.Instance.OpenGetSpecialFromChoujiang(msg.reward[0].id, msg.reward[0].num);
            }
        }

        private void Fun_33_3(INetData data)
        {
            ChoujiangSoulChestInfoMsg_33_3 msg = new ChoujiangSoulChestInfoMsg_33_3();
            msg.read(data.GetMemoryStream());
            Singleton<LuckDrawMode>.Instance.UpdateHunXiaInfo(msg);
        }

        private void Fun_33_4(INetData data)
        {
            ChoujiangSoulChestMsg_33_4 msg = new ChoujiangSoulChestMsg_33_4();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // A chest purchase shows all its rewards in the same view as a ten-draw.
            Singleton<HunXiaRewardView>.Instance.OpenView(msg.reward);
        }

        /// <summary>
        /// 33_5 carries two replies under one code: the first-ten-draws state (one byte) and the
        /// spending rank; the length tells them apart.
        /// </summary>
        private void Fun_33_5(INetData data)
        {
            MemoryStream stream = data.GetMemoryStream();
            // Compares the bytes still unread with 1: a one-byte payload is read as the
            // first-ten-draws state, and anything longer is read as the rank message. For a
            // one-byte body, state 1 becomes true and any other value becomes false.
            if (stream.Length - stream.Position == 1)
            {
                ChoujiangFirstTenTimesMsg_33_5 first = new ChoujiangFirstTenTimesMsg_33_5();
                first.read(stream);
                Singleton<LuckDrawMode>.Instance.UpdateFirstTenTimes(first.state == 1);
                return;
            }
            ChoujiangRankMsg_33_5 msg = new ChoujiangRankMsg_33_5();
            msg.read(stream);
            Singleton<LuckDrawMode>.Instance.UpdateRank(msg);
        }

        private void Fun_33_6(INetData data)
        {
            ChoujiangScoreMsg_33_6 msg = new ChoujiangScoreMsg_33_6();
            msg.read(data.GetMemoryStream());
            Singleton<LuckDrawMode>.Instance.UpdateScore(msg.score);
        }

        private void Fun_33_7(INetData data)
        {
            ChoujiangShopMsg_33_7 msg = new ChoujiangShopMsg_33_7();
            msg.read(data.GetMemoryStream());
            Singleton<LuckDrawMode>.Instance.UpdateShop(msg.list);
        }

        private void Fun_33_8(INetData data)
        {
            ChoujiangExchangeMsg_33_8 msg = new ChoujiangExchangeMsg_33_8();
            msg.read(data.GetMemoryStream());
            // A successful exchange changes nothing here; only a refusal shows its error.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }
    }
}
