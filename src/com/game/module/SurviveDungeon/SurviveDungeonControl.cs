/*
 * Network side of the survive dungeon: GetInfo and GetRank send empty requests for module 8
 * commands 56 and 57, and NetListener binds their replies, which are parsed and handed to
 * SurviveDungeonMode to raise its update events. GetRank shows the waiting view and the rank reply
 * closes it.
 */
using System.IO;
using com.net.interfaces;
using Proto;
using Com.Game.Module.Waiting;
using com.game.Public.Message;
using com.game.module.test;

namespace com.game.module.SurviveDungeon
{
    class SurviveDungeonControl : BaseControl<SurviveDungeonControl>
    {
        public SurviveDungeonControl() { }

        protected override void NetListener()
        {
            base.NetListener();
            // The key is module*256+command: 8*256+56 = 2104 and 8*256+57 = 2105.
            AppNet.main.addCMD("2104", Fun_8_56);
            AppNet.main.addCMD("2105", Fun_8_57);
        }

        private void Fun_8_56(INetData data)
        {
            DungeonLiveInfoMsg_8_56 msg = new DungeonLiveInfoMsg_8_56();
            msg.read(data.GetMemoryStream());
            Singleton<SurviveDungeonMode>.Instance.UpdateInfo(msg.record, msg.enterCount);
        }

        private void Fun_8_57(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
            DungeonLiveRankMsg_8_57 msg = new DungeonLiveRankMsg_8_57();
            msg.read(data.GetMemoryStream());
            Singleton<SurviveDungeonMode>.Instance.UpdateRank(msg.list);
        }

        internal void GetInfo()
        {
            AppNet.gameNet.send(new MemoryStream(), 8, 56);
        }

        internal void GetRank()
        {
            Singleton<WaitingView>.Instance.OpenView();
            AppNet.gameNet.send(new MemoryStream(), 8, 57);
        }
    }
}
