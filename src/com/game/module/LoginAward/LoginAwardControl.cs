using com.game.module.test;
using com.net.interfaces;
using Proto;

namespace com.game.module.LoginAward
{
    /// <summary>The sign-in reply of module 29 (29_3).</summary>
    public class LoginAwardControl : BaseControl<LoginAwardControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD("7427", Fun_29_3);
        }

        private void Fun_29_3(INetData data)
        {
            GiftSignInfoMsg_29_3 msg = new GiftSignInfoMsg_29_3();
            msg.read(data.GetMemoryStream());
            Singleton<LoginAwardMode>.Instance.UpdateSignInfo(msg);
        }
    }
}
