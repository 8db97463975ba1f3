/*
 * Keeps the manor state the server reports and passes it on to the views as events. Each
 * On.../BuffWarInfo method is called by ManorControl and raises dataUpdatedWithParam with one of
 * the codes below. The param is either the manor list, the state byte, a message, or a kill count,
 * so each listener casts it by code. The last manor list is kept so that an auction reply can
 * change one entry and republish the list.
 */
using Proto;
using com.game.module.effect;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.vo;
using Com.Game.Module.Guild;
using com.game.module.test;
using System.Collections.Generic;
using UnityEngine;

namespace com.game.module.Manor
{
    class ManorMode : BaseMode<ManorMode>
    {
        /** 更新地图列表 */
        public const byte UPDATE_INFO = 1;
        /** 地图状态 */
        public const byte UPDATE_STATE = 2;
        /** 战争动态 */
        public const byte UPDATE_BUFF_WAR_INFO = 3;

        public const byte UPDATE_MANOR_WAR_INFO = 4;

        public const byte UPDATE_SELF_KILL = 5;

        /// <summary>
        /// This is the list from the last OnInfo. OnAuction changes its entries in place.
        /// </summary>
        List<PCustomDataType.PManor> pManorlist;

        public bool IsStart
        {
            get
            {
                // States 1 and 4 count as started only for guild positions 1 and 2, and any state
                // above 1 counts for everyone else. For example, state 1 at position 3 gives
                // false, state 4 at position 1 gives true, state 3 gives true for anyone, and
                // state 0 gives false.
                if (State == 1 || State == 4)
                    return MeVo.instance.guildPosition == 1 || MeVo.instance.guildPosition == 2;
                else
                    return State > 1;
            }
        }

        public byte State { get; set; }

        public void OnInfo(List<PCustomDataType.PManor> manors)
        {
            pManorlist = manors;

            DataUpdateWithParam(UPDATE_INFO, manors);
        }

        public void OnState(byte state)
        {
            State = state;

            // 261 is the same id that ManorView reports as its panelID. The activity button
            // follows IsStart each time the state changes.
            Singleton<Experience.ExperienceMode>.Instance.UpdateActBtn(261, IsStart);

            DataUpdateWithParam(UPDATE_STATE, state);
        }

        public void OnAuction(ManorAuctionMsg_104_3 msg)
        {
            // When no entry has the bid's map id, nothing changes and no event is raised.
            PCustomDataType.PManor pManor = pManorlist.Find(p => p.mapId == msg.mapId);
            if (pManor != null)
            {
                pManor.auctionPrice = msg.auctionPrice;

                MessageManager.Show(string.Format(LanguageManager.GetWord("ManorMode_100")), MessageManager.ShowType.NORMAL);

                // The whole list is republished under UPDATE_INFO, so listeners redraw from it as
                // they would after a full refresh.
                DataUpdateWithParam(UPDATE_INFO, pManorlist);
            }
        }

        public void BuffWarInfo(ManorBuffWarInfoMsg_104_4 msg)
        {
            DataUpdateWithParam(UPDATE_BUFF_WAR_INFO,msg);
        }

        public void ReciveChallengeResult(byte result)
        {
            // Result 1 plays effect "30002". Any other value plays "30009".
            if (result == 1)
            {
                EffectMgr.Instance.CreateUIEffect("30002", Vector3.zero);
            }
            else
            {
                EffectMgr.Instance.CreateUIEffect("30009", Vector3.zero);
            }
        }

        public void OnManorWarInfo(ManorManorWarInfoMsg_104_6 msg)
        {
            DataUpdateWithParam(UPDATE_MANOR_WAR_INFO, msg);
        }

        public void OnSelfKill(uint killCount)
        {
            DataUpdateWithParam(UPDATE_SELF_KILL, killCount);
        }
    }
}
