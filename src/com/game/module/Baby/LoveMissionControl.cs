/*
 * Network side of love missions: registers handlers for three server commands. Task list replies
 * and progress reward info go into LoveMissionMode. ReqGetReward sends a claim and opens the
 * waiting view. The reply closes that view, and on success shows the granted items and records the
 * claim.
 */
using com.game.vo;
using com.game.start;
using com.net;
using com.net.interfaces;
using System.IO;
using Proto;
using com.game.module.test;
using Com.Game.Module.Waiting;
using com.game.Public.Message;
using Com.Game.Module.CommonNewItemsAlert;

namespace com.game.module.Baby
{
    class LoveMissionControl : BaseControl<LoveMissionControl>
    {

        protected override void NetListener()
        {
            AppNet.main.addCMD("19723", Fun_77_11);
            AppNet.main.addCMD("19732", Fun_77_20);
            AppNet.main.addCMD("19733", Fun_77_21);
        }

        private void Fun_77_11(INetData data)
        {
            LoveLoveTaskMsg_77_11 msg = new LoveLoveTaskMsg_77_11();
            msg.read(data.GetMemoryStream());
            Singleton<LoveMissionMode>.Instance.UpdateTask(msg);
        }

        public void GetLoveTaskInfo()
        {
            MemoryStream stream = new MemoryStream();
            AppNet.gameNet.send(stream, 77, 11);
        }

        private void Fun_77_20(INetData data)
        {
            LoveTaskProgressRewardInfoMsg_77_20 msg = new LoveTaskProgressRewardInfoMsg_77_20();
            msg.read(data.GetMemoryStream());
            Singleton<LoveMissionMode>.Instance.UpdatePropressReward(msg.list);
        }

        public void ReqGetReward(byte id)
        {
            MemoryStream stream = new MemoryStream();
            // The id is the progress id, which is also the tier's required finish count.
            Module_77.write_77_21(stream,id);
            AppNet.gameNet.send(stream, 77, 21);
            Singleton<WaitingView>.Instance.OpenView();
        }

        private void Fun_77_21(INetData data)
        {
            
            Singleton<WaitingView>.Instance.CloseView();
            LoveGetTaskProgressRewardMsg_77_21 msg = new LoveGetTaskProgressRewardMsg_77_21();
            msg.read(data.GetMemoryStream());

            // A non-zero code shows the error. On success, each add_reward row whose first column
            // equals progressId adds item rewards[i][1] with count rewards[i][2] to the alert.
            // AddProgressReward then recomputes tips.
            if (msg.code != 0)
                ErrorCodeManager.ShowError(msg.code);
            else
            {
                uint[][] rewards = Singleton<LoveMissionMode>.Instance.GetLoveMissionReward();
                for (int i = 0; i < rewards.Length; i++)
                {
                    if (rewards[i][0] == msg.progressId)
                    {
                        Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(rewards[i][1], rewards[i][2]);
                    }
                }
                Singleton<CommonNewItemsAlertView>.Instance.addComplete(0);
                Singleton<LoveMissionMode>.Instance.AddProgressReward(msg.progressId);
            }
        }
    }
}
