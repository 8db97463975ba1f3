using com.game.data;
using com.game.manager;
using com.game.module.test;
using Proto;

namespace Assets.Scripts.com.game.module.ZiFu
{
    /// <summary>
    /// The player's alchemy furnace (60_1), the list of furnaces to rob (60_8) and a page of its
    /// record (60_12); raises dataUpdated with UPDATE_CODE_1 for the furnace, 2 for its countdown,
    /// 3 for the rob list, 4 for the record.
    /// The hole counts come from the unlock table: type 1 rows are common holes, type 2 rows
    /// holes bought with diamonds.
    /// </summary>
    public class ZiFuMode : BaseMode<ZiFuMode>
    {
        public readonly int UPDATE_CODE_1 = 1;
        public readonly int UPDATE_CODE_2 = 2;
        public readonly int UPDATE_CODE_3 = 3;
        public readonly int UPDATE_CODE_4 = 4;

        public ZifuInfoMsg_60_1 zifuInfo;
        public ZifuAttackListMsg_60_8 zifuAttackInfo;
        public ZifuLogMsg_60_12 zifuLog;
        /// <summary>Seconds left of the refining under way.</summary>
        public uint refineLeftTime;
        /// <summary>The furnace's record has news (it was robbed).</summary>
        public bool showDefenseTips;
        private int commonHoleCount = -1;
        private int diamHoleCount;

        /// <summary>A finished refining waits to be taken, or a free furnace has refinings left.</summary>
        public override bool ShowTips
        {
            get
            {
                return zifuInfo != null && (zifuInfo.state == (byte)ZiFuState.finished
                    || (zifuInfo.state == (byte)ZiFuState.free && zifuInfo.refineNum < zifuInfo.refineMax));
            }
        }

        public int ZiFuCommonHoleCount
        {
            get
            {
                CountHoles();
                return commonHoleCount;
            }
        }

        public int ZiFuDiamHoleCount
        {
            get
            {
                CountHoles();
                return diamHoleCount;
            }
        }

        private void CountHoles()
        {
            if (commonHoleCount >= 0)
            {
                return;
            }
            commonHoleCount = 0;
            foreach (object row in BaseDataMgr.instance.GetDicByType<SysZifuUnlockVo>().Values)
            {
                int type = ((SysZifuUnlockVo)row).type;
                if (type == 1)
                {
                    commonHoleCount++;
                }
                else if (type == 2)
                {
                    diamHoleCount++;
                }
            }
        }

        public void SetZifuInfo(ZifuInfoMsg_60_1 msg)
        {
            zifuInfo = msg;
            DataUpdate(UPDATE_CODE_1);
        }

        public void SetAttackList(ZifuAttackListMsg_60_8 msg)
        {
            zifuAttackInfo = msg;
            DataUpdate(UPDATE_CODE_3);
        }

        public void SetLog(ZifuLogMsg_60_12 msg)
        {
            zifuLog = msg;
            DataUpdate(UPDATE_CODE_4);
        }
    }
}
