/*
 * Listens for the cross-server boss start and end messages and passes each to CrossBossMode. Start
 * carries the remaining seconds, and end sets the mode to not started with zero time.
 */
using Proto;
using com.game.module.test;
using com.net.interfaces;
using com.net;

namespace com.game.module.CrossBoss
{
    class CrossBossControl : BaseControl<CrossBossControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD( ((ushort)Module_92.CROSS_BOSS_START_92_1).ToString(),Fun_92_1);
            AppNet.main.addCMD(((ushort)Module_92.CROSS_BOSS_END_92_2).ToString(), Fun_92_2);
        }

        void Fun_92_2(INetData data)
        {
            CrossBossEndMsg_92_2 info = new CrossBossEndMsg_92_2();
            info.read(data.GetMemoryStream());
            Singleton<CrossBossMode>.Instance.UpdateTime(false, 0 );
        }

        void Fun_92_1(INetData data)
        {
            CrossBossStartMsg_92_1 info = new CrossBossStartMsg_92_1();
            info.read(data.GetMemoryStream());
            // remainTime becomes the countdown base in CrossBossMode.UpdateTime.
            Singleton<CrossBossMode>.Instance.UpdateTime(true, info.remainTime);
        }
    }
}
