/*
 * Registers the handlers of two module 29 replies and turns each into state on LoginAwardMode. The
 * sign-in info is passed on whole, and an activation code reply either shows its error or stores
 * the goods it gave and raises UPDATE_CODE_SUCCESS.
 */
using com.game.module.test;
using com.game.Public.Message;
using com.net.interfaces;
using Com.Game.Module.Waiting;
using Proto;

namespace com.game.module.LoginAward
{
    /// <summary>The sign-in (29_3) and activation code (29_2) replies of module 29.</summary>
    public class LoginAwardControl : BaseControl<LoginAwardControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD("7427", Fun_29_3);
            AppNet.main.addCMD("7426", Fun_29_2);
        }

        /// <summary>The code was used (the goods it gave show), or refused with its error.</summary>
        private void Fun_29_2(INetData data)
        {
            GiftActivationCodeMsg_29_2 msg = new GiftActivationCodeMsg_29_2();
            msg.read(data.GetMemoryStream());
            // The waiting view is closed before the code is checked, so it goes away on a refusal
            // as well as on success.
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            LoginAwardMode mode = Singleton<LoginAwardMode>.Instance;
            mode.MediaGiftGoodsList = msg.list;
            mode.DataUpdate(mode.UPDATE_CODE_SUCCESS);
        }

        private void Fun_29_3(INetData data)
        {
            GiftSignInfoMsg_29_3 msg = new GiftSignInfoMsg_29_3();
            msg.read(data.GetMemoryStream());
            Singleton<LoginAwardMode>.Instance.UpdateSignInfo(msg);
        }
    }
}
