/*
 * Binds seven server commands to handlers that each read one module-47 message from the packet
 * stream. Most handlers pass the message to the BossRandomMode singleton. The round-reward message
 * instead opens SummonBossRewardView directly. The bet and reward-claim replies carry a result
 * code: only code 0 reaches the mode, and any other value goes to ErrorCodeManager for display.
 * The mode then raises its update codes to the views listening on it.
 */
using com.game;
using com.net.interfaces;
using com.game.module.test;
using Proto;

namespace Com.Game.Module.SummonBoss
{
    public class BossRandomControl : BaseControl<BossRandomControl>
    {
        protected override void NetListener()
        {
            // The command strings map in order to handlers 47_1 through 47_7. NetListener must
            // have run before any of these replies can be handled.
            AppNet.main.addCMD("12033", Fun_47_1);
            AppNet.main.addCMD("12034", Fun_47_2);
            AppNet.main.addCMD("12035", Fun_47_3);
            AppNet.main.addCMD("12036", Fun_47_4);
            AppNet.main.addCMD("12037", Fun_47_5);
            AppNet.main.addCMD("12038", Fun_47_6);
            AppNet.main.addCMD("12039", Fun_47_7);
        }

        /// <summary>
        /// 请求召唤boss（随机boss）打开界面的返回
        /// </summary>
        /// <param name="data"></param>
        void Fun_47_1(INetData data)
        {
            SummonBossInfoMsg_47_1 p_summonboss = new SummonBossInfoMsg_47_1();
            p_summonboss.read(data.GetMemoryStream());
            // The open-view reply replaces the whole boss list in the mode. The 47_4 handler below
            // calls the same overload name but only patches one entry.
            Singleton<BossRandomMode>.Instance.UpdatePrandomBossInfo(p_summonboss);
        }

        void Fun_47_2(INetData data)
        {
            SummonBossBetMsg_47_2 p_msg = new SummonBossBetMsg_47_2();
            p_msg.read(data.GetMemoryStream());
            if (p_msg.code == 0)
            {
                Singleton<BossRandomMode>.Instance.SetBossbetData(p_msg);
            }
            else
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(p_msg.code);
            }
        }

        void Fun_47_3(INetData data)
        {
            SummonBossRoundRewardMsg_47_3 p_summonboss = new SummonBossRoundRewardMsg_47_3();
            p_summonboss.read(data.GetMemoryStream());
            Singleton<SummonBossRewardView>.Instance.OpenView(p_summonboss);
        }

        void Fun_47_4(INetData data)
        {
            SummonBossUpdateMsg_47_4 p_summonboss = new SummonBossUpdateMsg_47_4();
            p_summonboss.read(data.GetMemoryStream());
            Singleton<BossRandomMode>.Instance.UpdatePrandomBossInfo(p_summonboss);
        }

        void Fun_47_5(INetData data)
        {
            SummonBossGetRewardMsg_47_5 p_summonboss = new SummonBossGetRewardMsg_47_5();
            p_summonboss.read(data.GetMemoryStream());
            if (p_summonboss.code == 0)
            {
                // The state change must run first. It makes the claimed boss the mode's
                // CureentRandomBossInfo, which IsGuessOK reads when OpenCommonNewItemsAlertView
                // picks the reward multiplier.
                Singleton<BossRandomMode>.Instance.GetRewardChangeState(p_summonboss);
                Singleton<BossRandomMode>.Instance.OpenCommonNewItemsAlertView(p_summonboss.id, p_summonboss.type);
            }
            else
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(p_summonboss.code);
            }
        }

        void Fun_47_6(INetData data)
        {
            SummonBossMoreInfoMsg_47_6 p_summonboss = new SummonBossMoreInfoMsg_47_6();
            p_summonboss.read(data.GetMemoryStream());
            Singleton<BossRandomMode>.Instance.SetRightInfo(p_summonboss);
        }

        void Fun_47_7(INetData data)
        {
            SummonBossDamageInfoMsg_47_7 p_summonboss = new SummonBossDamageInfoMsg_47_7();
            p_summonboss.read(data.GetMemoryStream());
            // Damage data is not stored in the mode. It is forwarded as the UPDATE_DAMAGE
            // parameter, which BossRandomBattleView casts back to this message type.
            Singleton<BossRandomMode>.Instance.DataUpdateWithParam(BossRandomMode.UPDATE_DAMAGE, p_summonboss);
        }
    }
}
