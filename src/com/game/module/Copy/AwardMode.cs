/*
 * Builds the dungeon-clear award record from a server reward message and sends the card-draw
 * requests for it. UpdateAwardData replaces the stored AwardVo with a new one. It merges gold and
 * exp drops with the reward table row for the dungeon, decides how many draws are allowed, and
 * fills in first-clear and first three-star rewards. award exposes that record until clear sets it
 * to null. getReward and GetDoubleReward both write message 8/24; they differ only in the argument
 * and in how they set IsDailyDungeon.
 */
using System.IO;
using System.Collections.Generic;
using Proto;
using PCustomDataType;
using com.game;
using com.game.utils;
using com.game.vo;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using Assets.Scripts.com.game.module.DungeonEnter;

namespace Com.Game.Module.Copy
{
    public class AwardMode:BaseMode<AwardMode>
    {
        /// <summary>
        /// Drops carrying this id or ExpGoodsId are summed into one entry each instead of being
        /// listed separately.
        /// </summary>
        private const uint GoldGoodsId = 900002;
        private const uint ExpGoodsId = 900003;
        private const uint TestDungeonId = 90001;

        private AwardVo _award = new AwardVo();
        public AwardMode()
        {
        }

        public AwardVo award
        {
            get { return _award; }
        }

        /// <summary>
        /// Set on every UpdateAwardData call from its optional argument, so it stays false unless a
        /// caller passes true.
        /// </summary>
        public bool isTestMode = false;

        public bool IsDailyDungeon = false;

        //结算翻牌
        public void getReward()
        {
            // Cleared here, so only the double-reward path can mark the request as belonging to a
            // daily dungeon.
            IsDailyDungeon = false;
            MemoryStream stream = new MemoryStream();
            Module_8.write_8_24(stream, 0);
            AppNet.gameNet.send(stream, 8, 24);
        }

        //双倍奖励
        public void GetDoubleReward()
        {
            // Records whether the current map is a daily dungeon before the request goes out.
            IsDailyDungeon = DailyDungeonMode.Instance.IsDailyDungeon(MapParser.Instance.MapId);
            MemoryStream stream = new MemoryStream();
            Module_8.write_8_24(stream, 2);
            AppNet.gameNet.send(stream, 8, 24);
        }

        public void UpdateAwardData(DungeonRewardMsg_8_5 recDungeonReward, bool _isTestMode = false)
        {
            // A fresh record each call, so firstRewardList never keeps entries from an earlier
            // clear.
            _award = new AwardVo();
            isTestMode = _isTestMode;

            _award.grade = recDungeonReward.grade;
            _award.time = recDungeonReward.time;
            _award.cardList = recDungeonReward.drawGoods;
            _award.isFirstPass = recDungeonReward.isFirstFinish == 1 ? true : false;

            List<PDrawReward> props = new List<PDrawReward>();
            PDrawReward goldReward = new PDrawReward();
            goldReward.goodsId = GoldGoodsId;
            PDrawReward expReward = new PDrawReward();
            expReward.goodsId = ExpGoodsId;
            PDrawReward reward;
            // Example: drops of gold 50, gold 30 and one other item give goldReward.num 80, and
            // props holds only the other item.
            for (int i = 0; i < recDungeonReward.dropGoods.Count; i++)
            {
                reward = recDungeonReward.dropGoods[i];
                if (reward.goodsId == goldReward.goodsId)
                {
                    goldReward.num += reward.num;
                }
                else if (reward.goodsId == expReward.goodsId)
                {
                    expReward.num += reward.num;
                }
                else
                {
                    props.Add(reward);
                }
            }

            uint id;
            if (_isTestMode)
            {
                id = TestDungeonId;
            }
            else
            {
                id = MeVo.instance.mapId;
            }
            _award.copyId = id;

            SysDungeonRewardVo rewardVo = BaseDataMgr.instance.GetSysDungeonReward(id);
            // Only the table exp is doubled when isDouble is 1; gold_reward and dropped exp are
            // added once. Example: role_exp 100 with isDouble 1 adds 200.
            expReward.num += (uint)(rewardVo.role_exp * (recDungeonReward.isDouble == 1 ? 2 : 1));
            goldReward.num += (uint)rewardVo.gold_reward;
            _award.exp = expReward.num;

            _award.gold = goldReward.num;

            // Merged entries are appended after the other drops and are left out when their total
            // is zero.
            if (expReward.num > 0)
            {
                props.Add(expReward);
            }
            if (goldReward.num > 0)
            {
                props.Add(goldReward);
            }

            _award.dropList = props;

            // 副本过关的时候也要额外加上通天塔经验
            _award.trump_exp = rewardVo.trump_exp;

            //在副本过关有转盘的情况下  需要停止刷怪
            TrapSpawnMgr.instance.stop();

            _award.canDraw = rewardVo.is_draw == 0 ? false : true;
            if (_award.canDraw)
            {
                // Draws equal the star grade plus the server's extra times, e.g. grade 3 and
                // extraTimes 1 give 4.
                _award.canDrawCount = _award.grade + recDungeonReward.extraTimes;
            }
            else
            {
                _award.canDrawCount = 0;
            }

            if (_award.isFirstPass)
            {
                // first_goods is read as id,count pairs, and each count is cast to byte before
                // being stored.
                int[] itemArray = StringUtils.GetArrayStringToInt(rewardVo.first_goods);
                PDrawReward goodsVo;
                for (int i = 0; i < itemArray.Length; i += 2)
                {
                    goodsVo = new PDrawReward();
                    goodsVo.goodsId = (uint)itemArray[i];
                    goodsVo.num = (byte)itemArray[i + 1];
                    _award.firstRewardList.Add(goodsVo);
                }
            }

            //判断是否首次达到3星
            if (CopyPointMode.Instance.GetStarNum(id) < 3 && _award.grade == 3)
            {
                // Compared with the star count stored before this clear, so soul is granted only
                // when the earlier best was under 3 and this clear scored 3.
                _award.isFirstThreeStarPass = true;
                _award.soul = rewardVo.first_soul;
            }
            else
            {
                _award.isFirstThreeStarPass = false;
                _award.soul = 0;
            }
        }

        public void clear()
        {
            // After this, award returns null until UpdateAwardData runs again.
            _award = null;
        }
    }
}
