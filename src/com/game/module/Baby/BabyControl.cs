/*
 * Sends the baby requests for fetching info, feeding and claiming a level reward to the server
 * over module 77, and handles the replies. Each request opens WaitingView, and the matching reply
 * closes it before it reads the message and passes it to BabyMode. The level-up message is a
 * server push with no request, so its handler leaves WaitingView alone.
 */
using System.IO;
using com.game.module.test;
using Com.Game.Module.Waiting;
using com.game.module.fight.vo;
using Proto;
using com.net.interfaces;
using com.game.Public.Message;

namespace com.game.module.Baby
{
    class BabyControl : BaseControl<BabyControl>
    {
        protected override void NetListener()
        {
            // Each command string is tied to the handler named for module 77's sub-command 6 to 9,
            // which are the ones the send methods use.
            AppNet.main.addCMD("19718", Fun_77_6);//获取宝宝信息
            AppNet.main.addCMD("19719", Fun_77_7);//宝宝升级推送
            AppNet.main.addCMD("19720", Fun_77_8);//喂养宝宝
            AppNet.main.addCMD("19721", Fun_77_9);//获取宝宝等级奖励

        }

        public void GetBabyInfo() 
        {
            Singleton<WaitingView>.Instance.OpenView();
            // The info request has no body, so an empty stream is sent.
            AppNet.gameNet.send(new MemoryStream(), 77, 6);
        }

        public void Feed(byte type)
        {
            Singleton<WaitingView>.Instance.OpenView();
            MemoryStream ms = new MemoryStream();
            Module_77.write_77_8(ms, type);
            AppNet.gameNet.send(ms, 77, 8);
        }

        public void GetReward(byte level) 
        {
            Singleton<WaitingView>.Instance.OpenView();
            MemoryStream ms = new MemoryStream();
            Module_77.write_77_9(ms, level);
            AppNet.gameNet.send(ms, 77, 9);
        }

        void Fun_77_6 (INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
            LoveBabyInfoMsg_77_6 msg = new LoveBabyInfoMsg_77_6();
            msg.read(data.GetMemoryStream());
            Singleton<BabyMode>.Instance.UpdataBabyInfo(msg);
        }

        /// <summary>
        /// A push message, so no WaitingView is closed here.
        /// </summary>
        void Fun_77_7(INetData data)
        {
            LoveUpdateBabyLevelMsg_77_7 msg = new LoveUpdateBabyLevelMsg_77_7();
            msg.read(data.GetMemoryStream());
            Singleton<BabyMode>.Instance.UpdataBabyLevel(msg);
        }

        void Fun_77_8(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
            LoveFeedBabyMsg_77_8 msg = new LoveFeedBabyMsg_77_8();
            msg.read(data.GetMemoryStream());
            // A non-zero code shows the error and leaves the model untouched.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<BabyMode>.Instance.OnFeedOK(msg.type);

            // The message shows the exp of the config entry whose id is the feed type.
            var item = com.game.manager.BaseDataMgr.instance.GetDataById<com.game.data.SysLoveBabyRrainVo>(msg.type);

            MessageManager.Show(string.Format(LanguageManager.GetWord("BabyControl_100"), item.exp), MessageManager.ShowType.NORMAL);
        }

        void Fun_77_9(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
            LoveBabyLevelRewardMsg_77_9 msg = new LoveBabyLevelRewardMsg_77_9();
            msg.read(data.GetMemoryStream());
            // On failure the claimed-level list stays unchanged.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<BabyMode>.Instance.UpdataReward(msg.level);
        }
    }
}
