/*
 * Routes the exchange module's server messages to ExchangeMode: the activity exchange list, the
 * result of an exchange, and role points. NetListener registers the handlers and requests the
 * activity list at once, so the list is cached before ActExchangeView opens.
 */
using com.game;
using com.game.Public.Message;
using com.game.module.test;
using com.net.interfaces;
using Com.Game.Module.CommonNewItemsAlert;
using Com.Game.Module.Waiting;
using Proto;

namespace Com.Game.Module.Exchange
{
    public class ExchangeControl : BaseControl<ExchangeControl>
    {
        #region Override

        protected override void NetListener()
        {
            AppNet.main.addCMD("4097", Fun_16_1);
            AppNet.main.addCMD("4098", Fun_16_2);
            AppNet.main.addCMD("819", RecevivePointInfo);
            Singleton<ExchangeMode>.Instance.RequestActExchange();
        }

        #endregion

        private void Fun_16_1(INetData data)
        {
            ExchangeInfoMsg_16_1 msg = new ExchangeInfoMsg_16_1();
            msg.read(data.GetMemoryStream());
            Singleton<ExchangeMode>.Instance.SetActExchanges(msg.list);
        }

        /// <summary>
        /// Closes the waiting view that ActExchangeItem opened before it checks the result, so the
        /// view also closes on failure; only code 0 applies the exchange and shows the success
        /// message.
        /// </summary>
        private void Fun_16_2(INetData data)
        {
            ExchangeDoMsg_16_2 msg = new ExchangeDoMsg_16_2();
            msg.read(data.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            MessageManager.Show(LanguageManager.GetWord("ExchangeControl_100"));
            Singleton<ExchangeMode>.Instance.UpdateDoActExchange(msg.id,msg.num);
        }

        private void RecevivePointInfo(INetData data)
        {
            RolePointMsg_3_51 msg = new RolePointMsg_3_51();
            msg.read(data.GetMemoryStream());
            Singleton<ExchangeMode>.Instance.SetPoint(msg);
        }
    }
}
