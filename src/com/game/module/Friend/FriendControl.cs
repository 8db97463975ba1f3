/*
 * Connects FriendMode and PrivateChatMode to the server. NetListener registers one handler per
 * reply command, and each handler reads its message from the packet stream and passes the fields
 * to a mode method. Requests go out through Send, which writes the body into a fresh stream and
 * hands it to the game connection with module and command numbers. Handlers that check a result
 * code run it through Failed, which shows the error and skips the mode change; handlers without a
 * code always update the mode.
 */
using System;
using System.IO;
using com.game;
using com.game.cmd;
using com.game.module.test;
using com.game.Public.Message;
using com.net.interfaces;
using Com.Game.Module.Chat;
using Proto;

namespace Com.Game.Module.Friend
{
    /// <summary>
    /// The friend requests (module 7, and the stranger removal of module 10) and the replies that
    /// fill FriendMode. A reply with a non-zero code only shows the error.
    /// </summary>
    public class FriendControl : BaseControl<FriendControl>
    {
        /// <summary>
        /// Fetched on every use, so handlers always reach the current FriendMode singleton.
        /// </summary>
        private FriendMode Mode { get { return Singleton<FriendMode>.Instance; } }

        protected override void NetListener()
        {
            // Each handler is named after the module and command numbers it reads.
            AppNet.main.addCMD(CMD.CMD_7_1, Fun_7_1);
            AppNet.main.addCMD(CMD.CMD_7_2, Fun_7_2);
            AppNet.main.addCMD(CMD.CMD_7_3, Fun_7_3);
            AppNet.main.addCMD(CMD.CMD_7_4, Fun_7_4);
            AppNet.main.addCMD(CMD.CMD_7_5, Fun_7_5);
            AppNet.main.addCMD(CMD.CMD_7_6, Fun_7_6);
            AppNet.main.addCMD(CMD.CMD_7_8, Fun_7_8);
            AppNet.main.addCMD(CMD.CMD_7_9, Fun_7_9);
            AppNet.main.addCMD(CMD.CMD_7_12, Fun_7_12);
            AppNet.main.addCMD(CMD.CMD_7_14, Fun_7_14);
            AppNet.main.addCMD(CMD.CMD_7_19, Fun_7_19);
            AppNet.main.addCMD(CMD.CMD_7_20, Fun_7_20);
            AppNet.main.addCMD(CMD.CMD_7_21, Fun_7_21);
            AppNet.main.addCMD(CMD.CMD_10_25, Fun_10_25);
        }

        private static bool Failed(ushort code)
        {
            // Code 0 means success and shows nothing. The method returns true on failure, so
            // callers write if (!Failed(code)).
            if (code != 0)
            {
                ErrorCodeManager.ShowError(code);
            }
            return code != 0;
        }

        private void Fun_7_1(INetData data)
        {
            RelationInfoMsg_7_1 msg = new RelationInfoMsg_7_1();
            msg.read(data.GetMemoryStream());
            Mode.UpdateFriends(msg.friends);
        }

        private void Fun_7_2(INetData data)
        {
            RelationAcceptMsg_7_2 msg = new RelationAcceptMsg_7_2();
            msg.read(data.GetMemoryStream());
            // Only errors are shown; nothing in FriendMode changes on success.
            Failed(msg.code);
        }

        /// <summary>Someone asks to be this player's friend.</summary>
        private void Fun_7_3(INetData data)
        {
            RelationPushAcceptMsg_7_3 msg = new RelationPushAcceptMsg_7_3();
            msg.read(data.GetMemoryStream());
            Mode.AddAsk(msg.applyInfo);
        }

        /// <summary>This player's answer to a request went through; the request is done.</summary>
        private void Fun_7_4(INetData data)
        {
            RelationAnswerAcceptMsg_7_4 msg = new RelationAnswerAcceptMsg_7_4();
            msg.read(data.GetMemoryStream());
            if (!Failed(msg.code))
            {
                // The request leaves the list only on success; a failed answer keeps it.
                Mode.RemoveAsk(msg.roleId);
            }
        }

        /// <summary>A request of this player was answered; answer 1 means accepted.</summary>
        private void Fun_7_5(INetData data)
        {
            RelationPushAnswerMsg_7_5 msg = new RelationPushAnswerMsg_7_5();
            msg.read(data.GetMemoryStream());
            // Any other answer value changes nothing.
            if (msg.answer == 1)
            {
                Mode.AddFriend(msg.role);
            }
        }

        private void Fun_7_6(INetData data)
        {
            RelationDeleteMsg_7_6 msg = new RelationDeleteMsg_7_6();
            msg.read(data.GetMemoryStream());
            if (!Failed(msg.code))
            {
                // The friend is removed only after the server confirms the deletion.
                Mode.RemoveFriend(msg.roleId);
            }
        }

        /// <summary>A friend removed this player.</summary>
        private void Fun_7_8(INetData data)
        {
            RelationPushDelMsg_7_8 msg = new RelationPushDelMsg_7_8();
            msg.read(data.GetMemoryStream());
            // There is no code to check, so the push is applied directly.
            Mode.RemoveFriend(msg.roleId);
        }

        private void Fun_7_9(INetData data)
        {
            RelationPushOnlineMsg_7_9 msg = new RelationPushOnlineMsg_7_9();
            msg.read(data.GetMemoryStream());
            Mode.UpdateOnline(msg.roleId, msg.isOnline);
        }

        private void Fun_7_12(INetData data)
        {
            RelationFriendsLvlMsg_7_12 msg = new RelationFriendsLvlMsg_7_12();
            msg.read(data.GetMemoryStream());
            Mode.UpdateLevel(msg.roleId, msg.lvl);
        }

        private void Fun_7_14(INetData data)
        {
            RelationUpdateIntimateMsg_7_14 msg = new RelationUpdateIntimateMsg_7_14();
            msg.read(data.GetMemoryStream());
            Mode.UpdateIntimate(msg.roleId, msg.intimate);
        }

        private void Fun_7_19(INetData data)
        {
            RelationSearchFriendMsg_7_19 msg = new RelationSearchFriendMsg_7_19();
            msg.read(data.GetMemoryStream());
            if (!Failed(msg.code))
            {
                Mode.UpdateSearch(msg.list);
            }
        }

        private void Fun_7_20(INetData data)
        {
            RelationApplyListMsg_7_20 msg = new RelationApplyListMsg_7_20();
            msg.read(data.GetMemoryStream());
            Mode.UpdateAskList(msg.list);
        }

        /// <summary>A friend's row changed, or a new friend arrived.</summary>
        private void Fun_7_21(INetData data)
        {
            RelationUpdateFriendMsg_7_21 msg = new RelationUpdateFriendMsg_7_21();
            msg.read(data.GetMemoryStream());
            // Looking up by roleId first updates an existing row in place rather than adding it
            // twice.
            if (Mode.findFriend(msg.friend.roleId) != null)
            {
                Mode.UpdateFriend(msg.friend);
            }
            else
            {
                Mode.AddFriend(msg.friend);
            }
        }

        private void Fun_10_25(INetData data)
        {
            ChatStangerDelMsg_10_25 msg = new ChatStangerDelMsg_10_25();
            msg.read(data.GetMemoryStream());
            // This module-10 reply goes to the private chat mode, not FriendMode.
            Singleton<PrivateChatMode>.Instance.RemoveStranger(msg.id);
        }

        private static void Send(byte module, byte cmd, Action<MemoryStream> write = null)
        {
            MemoryStream msdata = new MemoryStream();
            // With no writer the request goes out with an empty body, as the list requests in
            // OpenView do.
            if (write != null)
            {
                write(msdata);
            }
            AppNet.gameNet.send(msdata, module, cmd);
        }

        /// <summary>Opens the friend window and asks for the friend list and the requests.</summary>
        public void OpenView()
        {
            // Both lists are requested before the window opens; their replies (7_1 and 7_20) fill
            // FriendMode later, so the window may show before they arrive.
            Send(7, 1);
            Send(7, 20);
            Singleton<FriendView>.Instance.OpenView();
        }

        public void SendFriendAskInfo(ulong roleId)
        {
            // The body is only the role id; the result comes back on Fun_7_2.
            Send(7, 2, ms => proto_util.writeULong(ms, roleId));
        }

        public void ReplyFriendAskInfo(ulong roleId, bool agree)
        {
            // The body is the role id followed by the agree flag, in that order.
            Send(7, 4, ms => { proto_util.writeULong(ms, roleId); proto_util.writeBool(ms, agree); });
        }

        public void SendDeleteFriendInfo(ulong roleId)
        {
            Send(7, 6, ms => proto_util.writeULong(ms, roleId));
        }

        public void SendRequestForSearchRole(string name)
        {
            // The name is sent as given; matches come back on Fun_7_19.
            Send(7, 19, ms => proto_util.writeString(ms, name));
        }

        public void SendDeleteStrangerInfo(ulong roleId)
        {
            // Sent on module 10, and its reply is handled by Fun_10_25.
            Send(10, 25, ms => proto_util.writeULong(ms, roleId));
        }
    }
}
