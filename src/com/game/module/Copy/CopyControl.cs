using com.game;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using com.net.interfaces;
using Proto;

namespace Com.Game.Module.Copy
{
    /// <summary>
    /// The copy replies of module 8 that fill CopyPointMode: the open copies, the grade of a
    /// finished copy, the sweep and reset results; and the copy screens it opens.
    /// </summary>
    public class CopyControl : BaseControl<CopyControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD("2049", Fun_8_1);
            AppNet.main.addCMD("2053", Fun_8_5);
            AppNet.main.addCMD("2063", Fun_8_15);
            AppNet.main.addCMD("2073", Fun_8_25);
        }

        private void Fun_8_1(INetData data)
        {
            DungeonWorldInfoMsg_8_1 msg = new DungeonWorldInfoMsg_8_1();
            msg.read(data.GetMemoryStream());
            Singleton<CopyPointMode>.Instance.UpdateOpened(msg.ids);
        }

        /// <summary>
        /// The copy's result; AwardControl (built earlier) has compared the grade with the stars
        /// kept, so the best grade is kept only now.
        /// </summary>
        private void Fun_8_5(INetData data)
        {
            DungeonRewardMsg_8_5 msg = new DungeonRewardMsg_8_5();
            msg.read(data.GetMemoryStream());
            Singleton<CopyPointMode>.Instance.UpdateStar(MeVo.instance.mapId, msg.grade);
        }

        private void Fun_8_15(INetData data)
        {
            DungeonMopUpMsg_8_15 msg = new DungeonMopUpMsg_8_15();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<CopyPointMode>.Instance.DataUpdate(Singleton<CopyPointMode>.Instance.UPDATE_FAST_FIGHT);
        }

        private void Fun_8_25(INetData data)
        {
            DungeonResetDungeonCountMsg_8_25 msg = new DungeonResetDungeonCountMsg_8_25();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<CopyPointMode>.Instance.DataUpdate(Singleton<CopyPointMode>.Instance.UPDATE_RESET_COUNT);
        }

        public bool IsCopyOpened(uint copyId)
        {
            return Singleton<CopyPointMode>.Instance.IsOpened(copyId);
        }

        /// <summary>
        /// Opens the copy view on the copy copyId (and then its details when openDetails is set);
        /// the views open before are closed unless keepViews is set (the guide keeps its own).
        /// </summary>
        public void RunAndOpenCopy(uint copyId, bool keepViews = false, bool openDetails = false)
        {
            if (!keepViews)
            {
                ViewManager.CloseAllView();
            }
            if (openDetails)
            {
                OpenCopyDetailsView(copyId);
            }
            else
            {
                Singleton<CopyView>.Instance.OpenView(copyId);
            }
        }

        /// <summary>Opens the copy view on the copies of the type given.</summary>
        public void RunAndOpenCopy(CopyType type)
        {
            Singleton<CopyView>.Instance.OpenView(type);
        }

        /// <summary>Opens the copy view on the copy copyId with the copy's details over it.</summary>
        public void OpenCopyDetailsView(uint copyId)
        {
            Singleton<CopyView>.Instance.OpenView(copyId);
            Singleton<CopyDetailView>.Instance.Show(copyId);
        }

        /// <summary>The copy is lost (reason: CopyFailReason); the screen leads back to the city.</summary>
        public void OpenCopyFailView(int reason, int param)
        {
            Singleton<CopyFailView>.Instance.OpenView();
        }
    }
}
