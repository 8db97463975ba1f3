/*
 * Keeps the latest exploration dungeon info and sweep result received from the server, and tells
 * listeners with an update code each time one changes. updateAllData turns the relative cooldown
 * into an absolute end time, and updateList patches price and ids into the existing info. The two
 * Apply methods send requests for module 8, commands 30 and 31.
 */
using System.IO;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.SystemData;
using com.game.module.test;
using Proto;

namespace Com.Game.Module.Exploration
{
    public class ExplorationMode : BaseMode<ExplorationMode>
    {
        /// <summary>
        /// Listeners tell updates apart only by these codes. A full info update and a list refresh
        /// both send 1.
        /// </summary>
        public readonly int UPDATE_INFO = 1;
        public readonly int UPDATE_LIST = 1;
        public readonly int UPDATE_SWEEP = 11;

        public DungeonExplorationMsg_8_30 data;
        public DungeonMopUpMsg_8_15 SweepMsg;

        public int endTimestamp;

        public readonly int enterCountMax = 10;

        public override bool ShowTips
        {
            get
            {
                // Tips show only when the cooldown has ended, fewer than ten entries are used and
                // the feature check for 40 passes.
                if(data == null) return false;

                bool isCd = endTimestamp - ServerTime.Instance.Timestamp <= 0;
                bool isTime = data.enterCounter < enterCountMax;
   
                return isCd && isTime && OpenLevelLimitManager.CheckOpenState(40, false);
            }
        }

        
        public void updateAllData(DungeonExplorationMsg_8_30 msg)
        {
            data = msg;

            // With coolTime 120 received at timestamp 1000, endTimestamp is 1120, and ShowTips
            // counts the cooldown as over from 1120 on.
            endTimestamp = msg.coolTime + ServerTime.Instance.Timestamp;
                
            DataUpdate(UPDATE_INFO);
        }

        public void updateList(DungeonRefreshExplorationMsg_8_31 msg)
        {
            // A refresh that arrives before any full info is dropped.
            if (data != null)
            {
                data.price = msg.price;
                data.id = msg.id;
                DataUpdate(UPDATE_LIST);
            }
        }

        public void updateSweep(DungeonMopUpMsg_8_15 SweepMsg)
        {
            this.SweepMsg = SweepMsg;
            DataUpdate(UPDATE_SWEEP);
        }

        public void ApplyExplorationInfo()
        {
            MemoryStream stream = new MemoryStream();
            Module_8.write_8_30(stream);
            AppNet.gameNet.send(stream, 8, 30);
        }

        public void ApplyExplorationRefresh()
        {
            MemoryStream stream = new MemoryStream();
            Module_8.write_8_31(stream);
            AppNet.gameNet.send(stream, 8, 31);
        }

        public bool isExplorationCopy(uint mapId)
        {
            SysMapVo vo= BaseDataMgr.instance.GetMapVo(mapId);
            // A map counts as exploration when it has type 2 and a subtype from 8 to 15 inclusive.
            return vo.type == 2 && vo.subtype>=8 && vo.subtype<=15;
        }
    }
}
