/*
 * Connects the brave-duel feature to the game server. NetListener binds each incoming command
 * string to one handler. Each handler reads its message from the packet's memory stream and passes
 * the result to BraveDuelMode, a view or the countdown control. The public methods write module
 * 111 request packets and send them. Some requests and replies share UI state: GetRank opens the
 * waiting view that the rank reply closes, and an accepted match request opens the matching view
 * that a stop-match success or a match result closes.
 */
using com.game.Public.Message;
using com.game.module.test;
using Com.Game.Module.Copy;
using Com.Game.Module.Waiting;
using com.net.interfaces;
using Proto;

namespace com.game.module.BraveDuel
{
    class BraveDuelControl : BaseControl<BraveDuelControl> {

        /// <summary>
        /// Each command string is bound to one handler, so a new server message needs a line here
        /// and a handler method below.
        /// </summary>
        protected override void NetListener() {

            AppNet.main.addCMD("28417", Fun_111_1);
            AppNet.main.addCMD("28418", Fun_111_2);
            AppNet.main.addCMD("28419", Fun_111_3);
            AppNet.main.addCMD("28420", Fun_111_4);
            AppNet.main.addCMD("28421", Fun_111_5);
            AppNet.main.addCMD("28422", Fun_111_6);
            AppNet.main.addCMD("28423", Fun_111_7);
            AppNet.main.addCMD("28424", Fun_111_8);
            AppNet.main.addCMD("28425", Fun_111_9);
            AppNet.main.addCMD("28426", Fun_111_10);
            AppNet.main.addCMD("28427", Fun_111_11);
            AppNet.main.addCMD("28428", Fun_111_12);
        }

        private void Fun_111_12(INetData data)
        {
            // The message fields are not used; the player only sees a fixed localized tip.
            BraveDuelTimeoutTipsMsg_111_12 msg = new BraveDuelTimeoutTipsMsg_111_12();
            msg.read(data.GetMemoryStream());
            MessageManager.Show(LanguageManager.GetWord("BraveDuelControl_100"));
        }

        private void Fun_111_11(INetData data)
        {
            BraveDuelRobotMsg_111_11 msg = new BraveDuelRobotMsg_111_11();
            msg.read(data.GetMemoryStream());
            // The mode fills in a missing name for the first robot and spawns the list with enemy
            // AI.
            Singleton<BraveDuelMode>.Instance.UpdateRobot(msg.list);
        }

        private void Fun_111_10(INetData data)
        {
            BraveDuelUseGoodsMsg_111_10 msg = new BraveDuelUseGoodsMsg_111_10();
            msg.read(data.GetMemoryStream());
            // A non-zero code shows the server error and stops; zero shows the localized success
            // text for the used item.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            MessageManager.Show(LanguageManager.GetWord("BraveDuelControl_200"));
        }

        private void Fun_111_9(INetData data)
        {
            BraveDuelResetMsg_111_9 msg = new BraveDuelResetMsg_111_9();
            msg.read(data.GetMemoryStream());
        }

        private void Fun_111_8(INetData data)
        {
            BraveDuelBattleResultMsg_111_8 msg = new BraveDuelBattleResultMsg_111_8();
            msg.read(data.GetMemoryStream());
            // The mode opens the result view with this message and, if AutoFight is on, arms the
            // next automatic match.
            Singleton<BraveDuelMode>.Instance.UpdateResult(msg);
        }

        private void Fun_111_7(INetData data)
        {
            BraveDuelStartFightMsg_111_7 msg = new BraveDuelStartFightMsg_111_7();
            msg.read(data.GetMemoryStream());
            uint time = msg.time;
            // The time value picks the case: 0 calls SetGameControl(true), 1 to 3 starts a
            // countdown from that value (time 2 counts from 2), and anything above 3 calls
            // SetGameControl(false).
            if (time == 0){
                PkStartCountdownControl.SetGameControl(true);
            }
            else if (time <= 3){
                PkStartCountdownControl.StartCountdown(time);
            }
            else{
                PkStartCountdownControl.SetGameControl(false);
            }
        }

        private void Fun_111_6(INetData data)
        {
            // A match was found, so the matching view closes before the opponent data goes to the
            // mode.
            Singleton<MatchingView>.Instance.CloseView();
            BraveDuelMatchResultMsg_111_6 msg = new BraveDuelMatchResultMsg_111_6();
            msg.read(data.GetMemoryStream());
            Singleton<BraveDuelMode>.Instance.UpdateMathOk(msg);
        }

        private void Fun_111_5(INetData data)
        {
            BraveDuelStopMatchMsg_111_5 msg = new BraveDuelStopMatchMsg_111_5();
            msg.read(data.GetMemoryStream());
            // Only a successful stop closes the matching view; on an error code it stays open.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<MatchingView>.Instance.CloseView();
        }

        private void Fun_111_4(INetData data)
        {
            BraveDuelStartMatchMsg_111_4 msg = new BraveDuelStartMatchMsg_111_4();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // The matching view opens only after the server accepts the request. Its cancel
            // callback sends the stop-match request, and the reply to that request (Fun_111_5)
            // closes the view.
            Singleton<MatchingView>.Instance.OpenView(()=> {
                CancelMatch();
            });

        }

        private void Fun_111_3(INetData data)
        {
            // Closes the waiting view that GetRank opened before it sent the request.
            Singleton<WaitingView>.Instance.CloseView();
            BraveDuelRankMsg_111_3 msg = new BraveDuelRankMsg_111_3();
            msg.read(data.GetMemoryStream());
            Singleton<BraveDuelMode>.Instance.UpdateRank(msg);
        }
        private void Fun_111_2(INetData data) {
            BraveDuelInfoMsg_111_2 msg = new BraveDuelInfoMsg_111_2();
            msg.read(data.GetMemoryStream());
            // The stored info supplies the section, score, hp/mp and goods that the views and
            // UseItem read.
            Singleton<BraveDuelMode>.Instance.OnInfo(msg);
        }

        private void Fun_111_1(INetData data) {
            BraveDuelStateMsg_111_1 msg = new BraveDuelStateMsg_111_1();
            msg.read(data.GetMemoryStream());
            // The mode turns these remaining seconds into an absolute end time.
            Singleton<BraveDuelMode>.Instance.UpdateTime(msg.time);
        }

        public void GetBraveDuelInfo()
        {
            System.IO.MemoryStream _stream = new System.IO.MemoryStream();
            // The request has no payload; its reply is handled by Fun_111_2.
            Proto.Module_111.write_111_2(_stream);
            AppNet.gameNet.send(_stream, 111, 2);
        }

        public void CancelMatch()
        {
            System.IO.MemoryStream _stream = new System.IO.MemoryStream();
            Proto.Module_111.write_111_5(_stream);
            AppNet.gameNet.send(_stream, 111, 5);
        }

        public void ApplyMatch(bool _isMatch)
        {
            // true sends a match request, whose reply goes to Fun_111_4; false sends the same
            // cancel request as the matching view's cancel button.
            if(_isMatch){
                System.IO.MemoryStream _stream = new System.IO.MemoryStream();
                Proto.Module_111.write_111_4(_stream);
                AppNet.gameNet.send(_stream, 111, 4);
            }
            else{
                CancelMatch();
            }
        }

        public void GetRank()
        {
            // The waiting view opens before the send so it covers the gap until Fun_111_3 closes
            // it.
            Singleton<WaitingView>.Instance.OpenView();
            System.IO.MemoryStream _stream = new System.IO.MemoryStream();
            Proto.Module_111.write_111_3(_stream);
            AppNet.gameNet.send(_stream, 111, 3);
        }

        public void CallReset()
        {
            System.IO.MemoryStream _stream = new System.IO.MemoryStream();
            Proto.Module_111.write_111_9(_stream);
            AppNet.gameNet.send(_stream, 111, 9);
        }

        public void CallUse(byte id)
        {
            System.IO.MemoryStream _stream = new System.IO.MemoryStream();
            // id is the brave-duel item config id. The reply is handled by Fun_111_10.
            Proto.Module_111.write_111_10(_stream, id);
            AppNet.gameNet.send(_stream, 111, 10);
        }

        /// <summary>
        /// Called by the result view's auto-return callback. A player still alive leaves through
        /// ApplyQuitCopy, a dead one goes through ReviveReturnCity, and in both cases the PVP fight
        /// view and result view then close.
        /// </summary>
        public void FightEnd()
        {
            if (com.game.vo.MeVo.instance.CurHp > 0)
            {
                Singleton<CopyMode>.Instance.ApplyQuitCopy();
            }
            else
            {
                Singleton<CopyFailView>.Instance.ReviveReturnCity();
            }
            Singleton<Com.Game.Module.PvpDuel.PVPFightView>.Instance.CloseView();
            Singleton<BraveDuelResultView>.Instance.CloseView();
        }

        /// <summary>
        /// 通用死亡包
        /// </summary>
        public void PlayerDeath(com.u3d.bases.display.character.PlayerDisplay playerDisplay)
        {
            // type is 1 when another display died and 2 when the local player died. In both cases
            // the packet carries the local player's current hp and mp.
            byte type = 1;
            if (playerDisplay.GetVo().Id == com.game.vo.MeVo.instance.Id)
            {
                type = 2;
            }
            System.IO.MemoryStream _stream = new System.IO.MemoryStream();
            Proto.Module_111.write_111_8(_stream, type, com.game.vo.MeVo.instance.CurHp, com.game.vo.MeVo.instance.CurMp);
            AppNet.gameNet.send(_stream, 111, 8);
        }
    }
}
