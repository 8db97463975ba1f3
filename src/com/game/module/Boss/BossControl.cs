using System.IO;
using com.game;
using com.game.module.test;
using com.net.interfaces;
using Proto;

namespace Com.Game.Module.Boss
{
    /// <summary>The world boss replies of module 22 and the request to enter its scene (22_4).</summary>
    public class BossControl : BaseControl<BossControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD("5633", Fun_22_1);
            AppNet.main.addCMD("5637", Fun_22_5);
        }

        private void Fun_22_1(INetData data)
        {
            WorldBossActivityInfoMsg_22_1 msg = new WorldBossActivityInfoMsg_22_1();
            msg.read(data.GetMemoryStream());
            Singleton<BossMode>.Instance.UpdateInfo(msg);
        }

        private void Fun_22_5(INetData data)
        {
            WorldBossRewardMsg_22_5 msg = new WorldBossRewardMsg_22_5();
            msg.read(data.GetMemoryStream());
            Singleton<BossMode>.Instance.UpdateReward(msg);
            Singleton<BossTipsView>.Instance.Over(1); // the fight's end, whose reward the boss part then shows
        }

        public void EnterBossScene()
        {
            MemoryStream msdata = new MemoryStream();
            Module_22.write_22_4(msdata);
            AppNet.gameNet.send(msdata, 22, 4);
        }
    }
}
