/*
 * Network side of the silk road module. NetListener binds six incoming handlers, and the request
 * methods write module 73 messages with sub-ids 1 to 5. Each reply is decoded from the packet's
 * stream and routed. Info broadcasts and help counts go to SilkRoadMode. The result codes of pack,
 * start, help and begin either refresh the views and show rewards, or go to ErrorCodeManager.
 * Beginning a run chains requests: BeginLoad sends 73/5, its success reply opens the waiting
 * screen and calls GetInfo for the player, and the info broadcast closes that screen again in
 * SilkRoadMode.UpdateInfo.
 */
using com.game;
using com.game.module.Task;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.CommonNewItemsAlert;
using Com.Game.Module.Waiting;
using com.game.Public.Message;
using com.net.interfaces;
using PCustomDataType;
using Proto;
using System.IO;
namespace Assets.Scripts.com.game.module.SilkRoad
{

    class SilkRoadControl : BaseControl<SilkRoadControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD("18689", Fun_73_1);
            AppNet.main.addCMD("18690", Fun_73_2);
            AppNet.main.addCMD("18691", Fun_73_3);
            AppNet.main.addCMD("18692", Fun_73_4);
            AppNet.main.addCMD("18693", Fun_73_5);
            AppNet.main.addCMD("18694", Fun_73_6);
        }

        //商路边境次数
        private void Fun_73_6(INetData receiveData)
        {
            // Stores the remaining help count, which SilkRoadMode.CanHelpAndTips checks.
            SilkRoadsHelpCountMsg_73_6 vo = new SilkRoadsHelpCountMsg_73_6();
            vo.read(receiveData.GetMemoryStream());
            Singleton<SilkRoadMode>.Instance.UpdateHelpTimeLeft(vo.count);
        }

        //商路信息广播
        private void Fun_73_1(INetData receiveData)
        {
            SilkRoadsInfoMsg_73_1 vo = new SilkRoadsInfoMsg_73_1();
            vo.read(receiveData.GetMemoryStream());
            // flag is passed on as isOpenView and decides whether UpdateInfo may open a view.
            Singleton<SilkRoadMode>.Instance.UpdateInfo(vo.info, vo.flag);
        }

        //请求打包反馈 
        private void Fun_73_2(INetData receiveData)
        {
            // Closes the waiting screen that Load opened before the code is checked, so it also
            // closes on error.
            Singleton<WaitingView>.Instance.CloseView();
            SilkRoadsPackMsg_73_2 vo = new SilkRoadsPackMsg_73_2();
            vo.read(receiveData.GetMemoryStream());
            if (vo.code == 0)
            {
                // On success the open SilkRoadView requests its role's info again. Each reward
                // pair (goods id and count) is queued in the new-items alert, and addComplete runs
                // once after the loop.
                Singleton<SilkRoadView>.Instance.GetInfoAgagin();
                for (int i = 0; i < vo.reward.Count; i++)
                {
                    Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(vo.reward[i].key, vo.reward[i].val);
                }
                Singleton<CommonNewItemsAlertView>.Instance.addComplete();
            }
            else
            {
                ErrorCodeManager.ShowError(vo.code);
            }
        }

        //请求出发反馈 
        private void Fun_73_3(INetData receiveData)
        {
            SilkRoadsStartMsg_73_3 vo = new SilkRoadsStartMsg_73_3();
            vo.read(receiveData.GetMemoryStream());
            if (vo.code == 0)
            {
                // On success the loading view closes. The start rewards come from the player's
                // cached info in SilkRoadMode, not from this message, and a notice replaces them
                // when nothing is cached. Task 800000 is committed in both cases.
                Singleton<SilkRoadView>.Instance.CloseView();
                PSilkRoads info = Singleton<SilkRoadMode>.Instance.GetInfo(MeVo.instance.Id);
                if (info == null)
                {
                    MessageManager.Show(LanguageManager.GetWord("SilkRoadControl_100"));
                }
                else
                {
                    for (int i = 0; i < info.startReward.Count; i++)
                    {
                        Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(info.startReward[i].key, info.startReward[i].val);
                    }
                    Singleton<CommonNewItemsAlertView>.Instance.addComplete();
                }
                Singleton<TaskModel>.Instance.CommitTask(800000);
            }
            else
            {
                ErrorCodeManager.ShowError(vo.code);
            }
        }

        //请求助力反馈 
        private void Fun_73_4(INetData receiveData)
        {
            SilkRoadsForHelpMsg_73_4 vo = new SilkRoadsForHelpMsg_73_4();
            vo.read(receiveData.GetMemoryStream());
            if (vo.code == 0)
            {
                // Success shows a notice and refreshes the info of the role that SilkRoadView is
                // showing.
                MessageManager.Show(LanguageManager.GetWord("SilkRoadControl_200"));
                Singleton<SilkRoadView>.Instance.GetInfoAgagin();
            }
            else
            {
                ErrorCodeManager.ShowError(vo.code);
            }
        }

        //请求开始反馈
        private void Fun_73_5(INetData receiveData)
        {
            SilkRoadsStartPackMsg_73_5 vo = new SilkRoadsStartPackMsg_73_5();
            vo.read(receiveData.GetMemoryStream());
            if (vo.code == 0)
            {
                // Opens the waiting screen and requests the player's info with the default
                // isOpenView of 1, so UpdateInfo can open a view. It also accepts task 800000,
                // which Fun_73_3 commits after a successful start.
                Singleton<WaitingView>.Instance.OpenView();
                GetInfo(MeVo.instance.Id);
                Singleton<TaskModel>.Instance.AccetpTask(800000);
            }
            else
            {
                ErrorCodeManager.ShowError(vo.code);
            }
        }

        #region 请求
        //<summary>
        //请求商路信息
        //</summary>
        //<param name="roleId"></param>
        //<param name="isOpenView">是否打开打包界面 0--不打开 1--打开</param>
        public void GetInfo(ulong roleId, byte isOpenView = 1)
        {
            // Writes roleId and the isOpenView flag (0 or 1, defaulting to 1) as module 73 sub-id
            // 1.
            MemoryStream stream = new MemoryStream();
            Module_73.write_73_1(stream, roleId, isOpenView);
            AppNet.gameNet.send(stream, 73, 1);
        }

        //请求打包
        public void Load(ulong roleId, byte pos, uint num)
        {
            // Opens the waiting screen that Fun_73_2 closes when the pack result arrives. num is
            // the box's full required count, taken from SilkRoadView.onLoad.
            Singleton<WaitingView>.Instance.OpenView();
            MemoryStream stream = new MemoryStream();
            Module_73.write_73_2(stream, roleId, pos, num);
            AppNet.gameNet.send(stream, 73, 2);
        }

        //请求出发
        public void Go()
        {
            // Sends an empty body, so neither a role nor a box is named.
            MemoryStream stream = new MemoryStream();
            AppNet.gameNet.send(stream, 73, 3);
        }

        //请求助力
        public void ForHelp(ulong roleId, byte pos)
        {
            // SilkRoadView's short press sends roleId 0, and SilkRoadHelpView sends the chosen
            // friend's roleId; pos is the box position.
            MemoryStream stream = new MemoryStream();
            Module_73.write_73_4(stream, roleId, pos);
            AppNet.gameNet.send(stream, 73, 4);
        }

        //开始商路
        public void BeginLoad()
        {
            // Empty body; the reply is handled by Fun_73_5.
            MemoryStream stream = new MemoryStream();
            AppNet.gameNet.send(stream, 73, 5);
        }
        #endregion
    }
}
