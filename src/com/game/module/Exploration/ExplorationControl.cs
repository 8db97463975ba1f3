/*
 * Registers handlers for two network commands. The 8_30 message is read and passed to
 * ExplorationMode.updateAllData. The 8_31 refresh reply shows its error code and stops if the code
 * is nonzero; otherwise it updates the list.
 */
using Com.Game.Module.Exploration;
using com.game;
using com.game.Public.Message;
using com.game.module.test;
using com.net.interfaces;
using com.net;
using Proto;

namespace Com.Game.Module.Exploration
{
    public class ExplorationControl : BaseControl<ExplorationControl>
    {
        public ExplorationControl()
        {
        }

        protected override void NetListener()
        {
            AppNet.main.addCMD("2078", this.Fun_8_30);
            AppNet.main.addCMD("2079", this.Fun_8_31);
        }

        public void Fun_8_30(INetData data)
        {
            DungeonExplorationMsg_8_30 msg = new DungeonExplorationMsg_8_30();
            msg.read(data.GetMemoryStream());
            Singleton<ExplorationMode>.Instance.updateAllData(msg);
        }

        public void Fun_8_31(INetData data)
        {
            DungeonRefreshExplorationMsg_8_31 msg = new DungeonRefreshExplorationMsg_8_31();
            msg.read(data.GetMemoryStream());
            // A nonzero code means the refresh failed, so the list is left unchanged.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<ExplorationMode>.Instance.updateList(msg);
        }

        public void OpenView()
        {
            Singleton<ExplorationView>.Instance.OpenView();
        }
    }
}
