/*
 * Receives the PVP duel messages, passes them to PVPDuelMode, and handles the end of a duel fight.
 * NetListener binds each command string to a handler. Every handler builds its message type and
 * reads it from the packet's MemoryStream. It then updates the model or, for replies that carry a
 * code, shows ErrorCodeManager's error when the code is not 0. Some handlers also close the
 * waiting view or open views, while FightEnd and PlayerDeath act on the local player's state
 * rather than on a message.
 */
using com.game.module.test;
using Proto;
using com.net.interfaces;
using System.IO;
using com.game.Public.Message;
using Com.Game.Module.Waiting;
using com.game.module.battle;
using Com.Game.Module.Copy;
using com.u3d.bases.display.character;
using com.game.vo;

namespace Com.Game.Module.PvpDuel
{
    public class PVPDuelControl : BaseControl<PVPDuelControl>
    {
        public PVPDuelControl()
        {
        }

        /// <summary>
        /// Binds thirteen command strings to their handlers; this class handles no other command.
        /// </summary>
        protected override void NetListener()
        {
            com.game.AppNet.main.addCMD("9217", Fun_36_1);
            com.game.AppNet.main.addCMD("9218", Fun_36_2);
            com.game.AppNet.main.addCMD("9220", Fun_36_4);
            com.game.AppNet.main.addCMD("9221", Fun_36_5);
            com.game.AppNet.main.addCMD("9222", Fun_36_6);
            com.game.AppNet.main.addCMD("9223", Fun_36_7);
            com.game.AppNet.main.addCMD("9225", Fun_36_9);
            com.game.AppNet.main.addCMD("9227", Fun_36_11);
            com.game.AppNet.main.addCMD("9228", Fun_36_12);
            com.game.AppNet.main.addCMD("9229", Fun_36_13);
            com.game.AppNet.main.addCMD("9230", Fun_36_14);
            com.game.AppNet.main.addCMD("9231", Fun_36_15);
            com.game.AppNet.main.addCMD("9232", Fun_36_16);
            
            
        }

       
        /// <summary>
        /// The stored mop-up state changes only on code 0; any other code shows its error and
        /// leaves the state as it was.
        /// </summary>
        private void Fun_36_14(INetData receiveData)
        {
            PvpDuelMopUpMsg_36_14 msg = new PvpDuelMopUpMsg_36_14();
            MemoryStream stream = receiveData.GetMemoryStream();
            msg.read(stream);

            if(msg.code==0)
            {
                Singleton<PVPDuelMode>.Instance.UpdateMopUpState(msg.mopUpState);
            }
            else
            {
               ErrorCodeManager.ShowError(msg.code);
            }
        }

        /// <summary>
        /// Stores the robot field in the model with no code check.
        /// </summary>
        private void Fun_36_15(INetData receiveData)
        {
            PvpDuelPkTypeMsg_36_15 msg = new PvpDuelPkTypeMsg_36_15();
            MemoryStream stream = receiveData.GetMemoryStream();
            msg.read(stream);
            Singleton<PVPDuelMode>.Instance.UpdateRobot(msg.robot);
        }

        private void Fun_36_16(INetData receiveData)
        {
            PvpDuelPkRobotResultMsg_36_16 msg = new PvpDuelPkRobotResultMsg_36_16();
            MemoryStream stream = receiveData.GetMemoryStream();
            msg.read(stream);
        }

        void Fun_36_1(INetData data)
        {
            PvpDuelPanelInfoMsg_36_1 msg = new PvpDuelPanelInfoMsg_36_1();
            MemoryStream stream = data.GetMemoryStream();
            msg.read(stream);

            Singleton<PVPDuelMode>.Instance.UpdateMyPVPInfo(msg);
        }
        void Fun_36_2(INetData data)
        {
            PvpDuelActivityStateMsg_36_2 msg = new PvpDuelActivityStateMsg_36_2();
            MemoryStream stream = data.GetMemoryStream();
            msg.read(stream);
            // Only state 1 counts as open; the model receives false for every other value.
            Singleton<PVPDuelMode>.Instance.UpdateOpen(msg.state == 1);
        }
        void Fun_36_4(INetData data)
        {
            PvpDuelRankListMsg_36_4 msg = new PvpDuelRankListMsg_36_4();
            MemoryStream stream = data.GetMemoryStream();
            msg.read(stream);

            Singleton<PVPDuelMode>.Instance.UpdateRank(msg);
        }
        /// <summary>
        /// On code 0 the model's UpdateMatch runs; otherwise the error is shown and the model is
        /// left unchanged.
        /// </summary>
        void Fun_36_5(INetData data)
        {
            PvpDuelClickMatchMsg_36_5 msg = new PvpDuelClickMatchMsg_36_5();
            MemoryStream stream = data.GetMemoryStream();
            msg.read(stream);

            if (msg.code == 0)
            {
                Singleton<PVPDuelMode>.Instance.UpdateMatch();
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }
        void Fun_36_6(INetData data)
        {
            PvpDuelCancelMatchMsg_36_6 msg = new PvpDuelCancelMatchMsg_36_6();
            MemoryStream stream = data.GetMemoryStream();
            msg.read(stream);

            if (msg.code == 0)
            {
                Singleton<PVPDuelMode>.Instance.UpdateMatchCancel();
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }
        /// <summary>
        /// The waiting view closes before the message is read, so it closes for every match result.
        /// The opponent's job and name go to the model.
        /// </summary>
        void Fun_36_7(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
            PvpDuelMatchResultMsg_36_7 msg = new PvpDuelMatchResultMsg_36_7();
            MemoryStream stream = data.GetMemoryStream();
            msg.read(stream);

            Singleton<PVPDuelMode>.Instance.UpdateMathOk(msg.job, msg.name);
        }

        void Fun_36_9(INetData data)
        {
            PvpDuelBattleResultMsg_36_9 msg = new PvpDuelBattleResultMsg_36_9();
            MemoryStream stream = data.GetMemoryStream();
            msg.read(stream);

            Singleton<PVPDuelMode>.Instance.UpdateResult(msg);
        }
        /// <summary>
        /// On code 0, a time of 0 starts the fight at once: NeedWaiting is cleared, game control is
        /// enabled, and CheckContinueEntrust is called with false and 0.5. A non-zero time instead
        /// starts the countdown with that value and no callback.
        /// </summary>
        void Fun_36_11(INetData data)
        {
            PvpDuelStartFightMsg_36_11 msg = new PvpDuelStartFightMsg_36_11();
            MemoryStream stream = data.GetMemoryStream();
            msg.read(stream);
            if (msg.code == 0)
            {
                
                if (msg.time == 0)
                {
                    Singleton<PVPDuelMode>.Instance.NeedWaiting = false;
                     PkStartCountdownControl.SetGameControl(true);
                     Singleton<BattleView>.Instance.CheckContinueEntrust(false, 0.5f);
                }
                else
                {
                    PkStartCountdownControl.StartCountdown(msg.time, null);
                }
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }
        void Fun_36_12(INetData data)
        {
            PvpDuelDragonCardMsg_36_12 msg = new PvpDuelDragonCardMsg_36_12();
            MemoryStream stream = data.GetMemoryStream();
            msg.read(stream);

            Singleton<PVPDuelMode>.Instance.UpdateDragoncard(msg.dragonCard);
        }
        /// <summary>
        /// The rank data is stored in the model before the view opens, so the view finds it ready;
        /// the waiting view closes just before.
        /// </summary>
        void Fun_36_13(INetData data)
        {
            PvpDuelCrossRankMsg_36_13 msg = new PvpDuelCrossRankMsg_36_13();
            MemoryStream stream = data.GetMemoryStream();
            msg.read(stream);
            Singleton<PVPDuelMode>.Instance.UpdateRankCross(msg);
            Singleton<WaitingView>.Instance.CloseView();
            Singleton<PVPDuelRankCrossView>.Instance.OpenView();
        }

        /// <summary>
        /// A living local player leaves through ApplyQuitCopy; at 0 HP or less the exit goes
        /// through ReviveReturnCity instead. The fight and result views close in either case.
        /// </summary>
        public  void FightEnd()
        {
            if (MeVo.instance.CurHp > 0)
            {
                Singleton<CopyMode>.Instance.ApplyQuitCopy();
            }
            else
            {
                Singleton<CopyFailView>.Instance.ReviveReturnCity();
            }

            Singleton<PVPFightView>.Instance.CloseView();
            Singleton<PvPDuelResultView>.Instance.CloseView();
        }

       
        /// <summary>
        /// The outcome depends only on whose display died. If it is the local player's, a loss is
        /// sent; the death of any other player sends a win.
        /// </summary>
        internal void PlayerDeath(PlayerDisplay playerDisplay)
        {
            if (playerDisplay.GetVo().Id == MeVo.instance.Id)
            {
                Singleton<PVPDuelMode>.Instance.SendResult(PkResult.IFail);
            }
            else
            {
                Singleton<PVPDuelMode>.Instance.SendResult(PkResult.Iwin);
            }
        }
    }
}
