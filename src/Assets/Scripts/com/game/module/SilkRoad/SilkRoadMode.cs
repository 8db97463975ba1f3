/*
 * Client-side store for silk road data. dicInfo keeps the latest PSilkRoads per roleId, replaced
 * whole by each broadcast, and helpTimeLeft holds the player's remaining help count. UpdateInfo
 * also decides whether the main view or the start view opens, then raises UPDATE_INFO with the
 * roleId so the open views can refresh.
 */
using PCustomDataType;
using Proto;
using System.Collections.Generic;
using com.game.vo;
using Com.Game.Module.Waiting;
using com.game.module.test;
using Assets.Scripts.com.game.module.SilkRoad;
using com.game.Public.Message;
namespace Assets.Scripts.com.game.module.SilkRoad
{
    class SilkRoadMode : BaseMode<SilkRoadMode>
    {
        /// <summary>
        /// Raised with the roleId as param; each view compares it to the roleId it is showing.
        /// </summary>
        public const int UPDATE_INFO = 0;

        public enum IsHelp:byte
        {
            No=0,
            Yes=1,
        }

        public enum Status:byte
        {
            Can=1,
            Ing=2,
            Cd=3,
        }

        public Dictionary<ulong, PSilkRoads> dicInfo = new Dictionary<ulong, PSilkRoads>();

        private byte helpTimeLeft;

        /// <summary>
        /// 当前商路边境次数是否足够，不足提示
        /// </summary>
        /// <param name="needTips"></param>
        /// <returns></returns>
        public bool CanHelpAndTips(bool needTips=true)
        {
            // helpTimeLeft is 0 until a 73/6 message sets it, so the check fails before then.
            bool has = helpTimeLeft > 0;
            if(!has && needTips)
            {
                MessageManager.Show(LanguageManager.GetWord("SilkRoadMode_100"));
            }
            return has;
        }
        public PSilkRoads GetInfo(ulong roleId)
        {
            if (dicInfo.ContainsKey(roleId))
            {
                return dicInfo[roleId];
            }
            return null;
        }

        public byte GetLoadNum(PSilkRoads vo)
        {
            // Counts boxes whose nowNum has reached num. Example: boxes at 5/5, 2/5 and 3/3 give
            // 2.
            byte loadedCount = 0;
            for (int i = 0; i < vo.boxes.Count; i++)
            {
                PSilkRoadsBox box = vo.boxes[i];
                if (box.num <= box.nowNum)
                {
                    loadedCount++;
                }
            }
            return loadedCount;
        }

        internal void UpdateInfo(PSilkRoads vo,byte isOpenView)
        {
            // Closes any waiting screen, because this broadcast is what the begin flow waits for.
            Singleton<WaitingView>.Instance.CloseView();
            dicInfo[vo.roleId] = vo;
            // A run in progress opens the main view for that role, whether it is the player's or
            // another role's. Otherwise only the player's own record opens the start view and
            // raises code 10. Each view opens only when isOpenView is 1 and it is not already
            // open, and UPDATE_INFO is raised in every case.
            if (vo.status == (byte)SilkRoadMode.Status.Ing)
            {
                if (isOpenView == 1 && !Singleton<SilkRoadView>.Instance.IsOpened)
                {
                    Singleton<SilkRoadView>.Instance.Open(vo.roleId);
                }
            }
            else if (vo.roleId== MeVo.instance.Id)//无论有没商路本人界面是要打开判断的
            {
                if (isOpenView == 1 && !Singleton<SilkRoadBeginView>.Instance.IsOpened)
                {
                    Singleton<SilkRoadBeginView>.Instance.Open(vo.roleId);
                }
                DataUpdate(10);
            }
            DataUpdateWithParam(SilkRoadMode.UPDATE_INFO, vo.roleId);
        }

        internal void UpdateHelpTimeLeft(byte count)
        {
            helpTimeLeft = count;
        }
    }
}
