/*
 * Receives replies to reward-find requests and passes them to RewardFindMode. NetListener ties
 * each command key to a handler. The first four handlers close the waiting view opened by
 * RewardFindMode's Apply methods and read the message. On a nonzero code they show the error and
 * stop; otherwise they hand the result to the mode. The fifth only reads canFind and updates the
 * activity icon.
 */
using Proto;

using com.game;
using com.game.module.test;
using Com.Game.Module.Waiting;
using com.game.Public.Message;
using com.net.interfaces;

namespace Com.Game.Module.RewardFind
{
    public class RewardFindControl : BaseControl<RewardFindControl>
    {
       protected override void NetListener()
        {
            AppNet.main.addCMD("25857",Fun_101_1);
            AppNet.main.addCMD("25858",Fun_101_2);
            AppNet.main.addCMD("25859",Fun_101_3);
            AppNet.main.addCMD("25860",Fun_101_4);
           AppNet.main.addCMD("25861",Fun_101_5);
        }

        private void Fun_101_1(INetData receiveData)
        {
            // The waiting view is closed before the code check, so a failed request does not leave
            // it open.
            Singleton<WaitingView>.Instance.CloseView();
            RewardFindTypeInfoMsg_101_1 response = new RewardFindTypeInfoMsg_101_1();
            response.read(receiveData.GetMemoryStream());
            if (response.code != 0)
            {
                ErrorCodeManager.ShowError(response.code);
                return;
            }
            // Type list reply; the mode raises UPDATE_INFO with the list.
            Singleton<RewardFindMode>.Instance.UpdateRewardInfo(response.list);
        }

        private void Fun_101_2(INetData receiveData)
        {
            Singleton<WaitingView>.Instance.CloseView();
            RewardFindSingleFindMsg_101_2 response = new RewardFindSingleFindMsg_101_2();
            response.read(receiveData.GetMemoryStream());
            if (response.code != 0)
            {
                ErrorCodeManager.ShowError(response.code);
                return;
            }
            // Single find reply; the mode shows the rewards and then reports the found id.
            Singleton<RewardFindMode>.Instance.UpdateRewardFindInfo(response);
        }

        private void Fun_101_3(INetData receiveData)
        {
            Singleton<WaitingView>.Instance.CloseView();
            RewardFindOneKeyInfoMsg_101_3 response = new RewardFindOneKeyInfoMsg_101_3();
            response.read(receiveData.GetMemoryStream());
            if (response.code != 0)
            {
                ErrorCodeManager.ShowError(response.code);
                return;
            }
            Singleton<RewardFindMode>.Instance.UpdateRewardFindAllInfo(response);
        }

        private void Fun_101_4(INetData receiveData)
        {
            Singleton<WaitingView>.Instance.CloseView();
            RewardFindOneKeyFindMsg_101_4 response = new RewardFindOneKeyFindMsg_101_4();
            response.read(receiveData.GetMemoryStream());
            if (response.code != 0)
            {
                ErrorCodeManager.ShowError(response.code);
                return;
            }
            // One-key find reply; the mode shows the rewards and asks again for the type list.
            Singleton<RewardFindMode>.Instance.UpdateRewardFindAll(response);
        }
        private void Fun_101_5(INetData receiveData)
        {
            // No waiting view is closed and no result code is checked here.
            RewardFindCanFindMsg_101_5 response = new RewardFindCanFindMsg_101_5();
            response.read(receiveData.GetMemoryStream());
            Singleton<RewardFindMode>.Instance.UpdateIcon(response.canFind);
        }
    }
}
