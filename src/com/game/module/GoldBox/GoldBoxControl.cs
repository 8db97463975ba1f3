/*
 * Registers handlers for server commands 810 and 811 and passes the parsed gold-purchase data to
 * the GoldBoxMode singleton.
 */
using com.game;
using com.game.module.test;
using Proto;

namespace Com.Game.Module.GoldBox
{
    public class GoldBoxControl : BaseControl<GoldBoxControl>
    {
        public GoldBoxControl()
        {
        }

        protected override void NetListener()
        {
            AppNet.main.addCMD("810", Fun_3_42);
            AppNet.main.addCMD("811", Fun_3_43);
        }

        private void Fun_3_42(com.net.interfaces.INetData data)
        {
            RoleGoldBuyInfoMsg_3_42 msg = new RoleGoldBuyInfoMsg_3_42();
            msg.read(data.GetMemoryStream());
            Singleton<GoldBoxMode>.Instance.SetGoldBuyInfo(msg.times, msg.remainTimes, msg.diam, msg.gold, msg.batchDiam);
        }

        private void Fun_3_43(com.net.interfaces.INetData data)
        {
            RoleGoldBuyMsg_3_43 msg = new RoleGoldBuyMsg_3_43();
            msg.read(data.GetMemoryStream());
            // A code of 0 means success and stores the crit list; any other code is shown as an
            // error and leaves the mode unchanged.
            if (msg.code == 0)
            {
                Singleton<GoldBoxMode>.Instance.GoldCritList = msg.critList;
            }
            else
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
            }
        }
    }
}
