/*
 * Connects the red-packet game's UI to the server through message module 91. To send a request, a
 * method writes it into a fresh MemoryStream, usually with a Proto.Module_91 writer, and sends it
 * through AppNet.gameNet.send with module 91 and a sub-id. Replies are routed by the command
 * strings registered in NetListener to the Fun_91_N handlers. Each handler decodes its Proto
 * message from the stream and then either pushes the data into the RedPacketReplayMode singleton,
 * which holds the game state, or opens and closes views. Replies that carry a code treat 0 as
 * success and pass any other value to ErrorCodeManager.ShowError.
 */
namespace com.game.module.RedPacketReplay
{
    using Assets.Scripts.com.game.module.RedPacketReplay;
    using com.game.module.test;
    using Com.Game.Module.Chat;
    using Com.Game.Module.Waiting;
    using com.game.Public.Message;
    using com.game.utils;
    using com.game.vo;
    using com.net;
    using com.net.interfaces;
    using System;
    using System.IO;
    using UnityEngine;

    internal class RedPacketReplayControl : BaseControl<RedPacketReplayControl>
    {
        /// <summary>
        /// Exchange casts these values to byte before writing them. Fun_91_1 separately picks
        /// between two words by whether the reply's type equals 1, the value of Diam2Ingot.
        /// </summary>
        public enum ExchangeType
        {
            /// <summary>
            /// 钻石换元宝
            /// </summary>
            Diam2Ingot = 1,
            /// <summary>
            /// 元宝换钻石
            /// </summary>
            Ingot2Diam = 2
        }

        /// <summary>
        /// join sends this as a byte. The lobby view passes room id 0 with Create and Fast, and a
        /// real room id only with Normal.
        /// </summary>
        public enum JoinType
        {
            Normal = 1,
            Create = 2,
            Fast = 3
        }

        /// <summary>
        /// Ready casts this to byte, so Cancel goes out as 0 and Ready as 1.
        /// </summary>
        public enum OprReady
        {
            Cancel = 0,
            Ready = 1
        }

        /// <summary>
        /// Registers one callback per server reply, eighteen in all, each mapping a command string
        /// to its Fun_91_N handler.
        /// </summary>
        protected override void NetListener()
        {
            base.NetListener();
            AppNet.main.addCMD("23297", new NetMsgCallback(Fun_91_1));
            AppNet.main.addCMD("23298", new NetMsgCallback(Fun_91_2));
            AppNet.main.addCMD("23299", new NetMsgCallback(Fun_91_3));
            AppNet.main.addCMD("23300", new NetMsgCallback(Fun_91_4));
            AppNet.main.addCMD("23301", new NetMsgCallback(Fun_91_5));
            AppNet.main.addCMD("23302", new NetMsgCallback(Fun_91_6));
            AppNet.main.addCMD("23303", new NetMsgCallback(Fun_91_7));
            AppNet.main.addCMD("23304", new NetMsgCallback(Fun_91_8));
            AppNet.main.addCMD("23305", new NetMsgCallback(Fun_91_9));
            AppNet.main.addCMD("23306", new NetMsgCallback(Fun_91_10));
            AppNet.main.addCMD("23307", new NetMsgCallback(Fun_91_11));
            AppNet.main.addCMD("23308", new NetMsgCallback(Fun_91_12));
            AppNet.main.addCMD("23309", new NetMsgCallback(Fun_91_13));
            AppNet.main.addCMD("23310", new NetMsgCallback(Fun_91_14));
            AppNet.main.addCMD("23311", new NetMsgCallback(Fun_91_15));
            AppNet.main.addCMD("23312", new NetMsgCallback(Fun_91_16));
            AppNet.main.addCMD("23313", new NetMsgCallback(Fun_91_17));
            AppNet.main.addCMD("23314", new NetMsgCallback(Fun_91_18));
        }

        /// <summary>
        /// Forwards vo.rest to the mode's exchange-left counter. This message has no result code.
        /// </summary>
        private void Fun_91_18(INetData receiveData)
        {
            Proto.ChainDailyRestCanExchangeMsg_91_18 vo = new Proto.ChainDailyRestCanExchangeMsg_91_18();
            vo.read(receiveData.GetMemoryStream());
            RedPacketReplayMode.Instance.UpdateIngotExchangeLeft(vo.rest);
        }

        /// <summary>
        /// The message is read, but none of its fields is used before IngotLack is called.
        /// </summary>
        private void Fun_91_17(INetData receiveData)
        {
            Proto.ChainSilverLackMsg_91_17 vo = new Proto.ChainSilverLackMsg_91_17();
            vo.read(receiveData.GetMemoryStream());
            RedPacketReplayMode.Instance.IngotLack();
        }

        /// <summary>
        /// On success the mode is told first, and then a message is shown. It formats vo.gotNum
        /// with one of two words, chosen by whether vo.type is 1. For example, gotNum 50 with type
        /// 2 fills the template with 50 and the word for key RedPacketReplayControl_300.
        /// </summary>
        private void Fun_91_1(INetData receiveData)
        {
            Proto.ChainExchangeMsg_91_1 vo = new Proto.ChainExchangeMsg_91_1();
            vo.read(receiveData.GetMemoryStream());
            if (vo.code == 0)
            {
                RedPacketReplayMode.Instance.UpdateExchangeSuccess();
                MessageManager.Show(string.Format(LanguageManager.GetWord("RedPacketReplayControl_100"), vo.gotNum, (vo.type == 1 ? LanguageManager.GetWord("RedPacketReplayControl_200") : LanguageManager.GetWord("RedPacketReplayControl_300"))), MessageManager.ShowType.NORMAL);
            }
            else
            {
                ErrorCodeManager.ShowError(vo.code);
            }
        }

        /// <summary>
        /// Replaces the mode's ingot balance with vo.num. Join later reads that balance to decide
        /// whether to open the exchange view first.
        /// </summary>
        private void Fun_91_2(INetData receiveData)
        {
            Proto.ChainSilverInfoMsg_91_2 vo = new Proto.ChainSilverInfoMsg_91_2();
            vo.read(receiveData.GetMemoryStream());
            RedPacketReplayMode.Instance.UpdateIngot(vo.num);
        }

        /// <summary>
        /// Closes the WaitingView that GetRoomInfo opened, then hands the room list to the mode.
        /// This is the only place in this class that closes that view.
        /// </summary>
        private void Fun_91_3(INetData receiveData)
        {
            Singleton<WaitingView>.Instance.CloseView();
            Proto.ChainRoomListMsg_91_3 vo = new Proto.ChainRoomListMsg_91_3();
            vo.read(receiveData.GetMemoryStream());
            RedPacketReplayMode.Instance.UpdateRooms(vo.list);
        }

        /// <summary>
        /// On success this swaps the lobby for the room view in Ready mode and only then passes the
        /// room id and player list to the mode. On failure the lobby stays open.
        /// </summary>
        private void Fun_91_4(INetData receiveData)
        {
            Proto.ChainJoinRoomMsg_91_4 vo = new Proto.ChainJoinRoomMsg_91_4();
            vo.read(receiveData.GetMemoryStream());
            if (vo.code == 0)
            {
                Singleton<RedPacketReplayEnterView>.Instance.CloseView();
                Singleton<RedPacketReplayRoomView>.Instance.OpenView(RedPacketReplayRoomView.ViewType.Ready);
                RedPacketReplayMode.Instance.UpdateRoomPlayers(vo.roomId, vo.list);
            }
            else
            {
                ErrorCodeManager.ShowError(vo.code);
            }
        }

        /// <summary>
        /// 邀请好友加入抢红包游戏返回，邀请人处理返回结果
        /// </summary>
        /// <param name="receiveData"></param>
        private void Fun_91_5(INetData receiveData)
        {
            Proto.ChainInviteMsg_91_5 vo = new Proto.ChainInviteMsg_91_5();
            vo.read(receiveData.GetMemoryStream());
            if (vo.code != 0)
            {
                ErrorCodeManager.ShowError(vo.code);
                return;
            }
            // Every successful reply posts the invite to chat, but the extra notice appears only
            // when the reply names the current player as the sender.
            if(vo.roleId == MeVo.instance.Id)
            {
                MessageManager.Show(LanguageManager.GetWord("RedPacketReplayControl_400"), MessageManager.ShowType.NORMAL);
            }
            // Builds a chat line from a template that takes a link tag, the room id and a colored
            // label. It then adds the line under the sender's id, name, sex, job, level and vip,
            // with a final argument of 1.
            string content = string.Format(LanguageManager.GetWord("RedPacketReplayControl_500"), "LINK_TAG_RED_PACKET_REPLAY", vo.roomId, 
                ColorUtils.GetColorText("[279800]", LanguageManager.GetWord("RedPacketReplayControl_600")) );
            Singleton<ChatMode>.Instance.AddMsg(vo.roleId, vo.name, vo.sex, vo.job, vo.lvl, vo.vip, content, 1);
        }

        /// <summary>
        /// Updates one player's state in the mode by role id. A nonzero code leaves the mode
        /// untouched.
        /// </summary>
        private void Fun_91_6(INetData receiveData)
        {
            Proto.ChainUpdateStateMsg_91_6 vo = new Proto.ChainUpdateStateMsg_91_6();
            vo.read(receiveData.GetMemoryStream());
            if (vo.code == 0)
            {
                RedPacketReplayMode.Instance.UpdatePlayerState(vo.roleId, vo.state);
            }
            else
            {
                ErrorCodeManager.ShowError(vo.code);
            }
        }

        /// <summary>
        /// Passes the round, count and silver of the packet to be given on to the mode. This
        /// message has no code to check.
        /// </summary>
        private void Fun_91_7(INetData receiveData)
        {
            Proto.ChainNotifyToSendPacketMsg_91_7 vo = new Proto.ChainNotifyToSendPacketMsg_91_7();
            vo.read(receiveData.GetMemoryStream());
            RedPacketReplayMode.Instance.GivingRedPacket(vo.round, vo.num, vo.silver);
        }

        /// <summary>
        /// 点击发红包的发送返回
        /// </summary>
        /// <param name="receiveData"></param>
        private void Fun_91_8(INetData receiveData)
        {
            Proto.ChainSendRedPacketMsg_91_8 vo = new Proto.ChainSendRedPacketMsg_91_8();
            vo.read(receiveData.GetMemoryStream());
            // Success produces no action here; only a nonzero code is shown.
            if (vo.code != 0)
            {
                ErrorCodeManager.ShowError(vo.code);
            }
        }

        /// <summary>
        /// Passes the round and the giver's id, name and silver to the mode's waiting display.
        /// </summary>
        private void Fun_91_9(INetData receiveData)
        {
            Proto.ChainWaitPacketMsg_91_9 vo = new Proto.ChainWaitPacketMsg_91_9();
            vo.read(receiveData.GetMemoryStream());
            RedPacketReplayMode.Instance.UpdateWaitingInfo(vo.round, vo.roleId, vo.name, vo.silver);
        }

        private void Fun_91_10(INetData receiveData)
        {
            Proto.ChainPacketInfoMsg_91_10 vo = new Proto.ChainPacketInfoMsg_91_10();
            vo.read(receiveData.GetMemoryStream());
            RedPacketReplayMode.Instance.UpdateRedPacketInfo(vo.roleId, vo.name, vo.job, vo.words);
        }

        /// <summary>
        /// 点击抢红包按钮后的响应
        /// </summary>
        /// <param name="receiveData"></param>
        private void Fun_91_11(INetData receiveData)
        {
            Proto.ChainGrabPacketMsg_91_11 vo = new Proto.ChainGrabPacketMsg_91_11();
            vo.read(receiveData.GetMemoryStream());
            if (vo.code != 0)
            {
                ErrorCodeManager.ShowError(vo.code);
            }
            else
            {
                // The success message shows vo.silver before the mode is told through RobSuccess.
                MessageManager.Show(string.Format(LanguageManager.GetWord("RedPacketReplayControl_700"), vo.silver), MessageManager.ShowType.NORMAL);
                RedPacketReplayMode.Instance.RobSuccess();
            }
        }

        /// <summary>
        /// Handles a quit by any player. When vo.rid is someone else, only a notice with vo.name is
        /// shown. When it is the current player, the mode is cleared through QuitSuccess and then
        /// the room view is closed.
        /// </summary>
        private void Fun_91_12(INetData receiveData)
        {
            Proto.ChainQuitMsg_91_12 vo = new Proto.ChainQuitMsg_91_12();
            vo.read(receiveData.GetMemoryStream());
            if (vo.code != 0)
            {
                ErrorCodeManager.ShowError(vo.code);
                return;
            }
            if (vo.rid != MeVo.instance.Id)
            {
                MessageManager.Show(string.Format(LanguageManager.GetWord("RedPacketReplayControl_800"), vo.name), MessageManager.ShowType.NORMAL);
            }
            else
            {
                RedPacketReplayMode.Instance.QuitSuccess();
                Singleton<RedPacketReplayRoomView>.Instance.CloseView(); // 先关闭
            }
        }

        private void Fun_91_13(INetData receiveData)
        {
            Proto.ChainRoundResultMsg_91_13 vo = new Proto.ChainRoundResultMsg_91_13();
            vo.read(receiveData.GetMemoryStream());
            // Passes the whole decoded message to the mode rather than single fields.
            RedPacketReplayMode.Instance.UpdateRoundResult(vo);
        }

        private void Fun_91_14(INetData receiveData)
        {
            Proto.ChainStaticMsg_91_14 vo = new Proto.ChainStaticMsg_91_14();
            vo.read(receiveData.GetMemoryStream());
            // End statistics are likewise passed on as the whole message.
            RedPacketReplayMode.Instance.UpdateEndInfo(vo);
        }

        /// <summary>
        /// 有玩家被踢出房间 和 当前玩家被踢出房间
        /// </summary>
        /// <param name="receiveData"></param>
        private void Fun_91_15(INetData receiveData)
        {
            Proto.ChainKickMsg_91_15 vo = new Proto.ChainKickMsg_91_15();
            vo.read(receiveData.GetMemoryStream());
            // A successful kick of another player produces no action in this handler. Only the
            // kicked player's own client closes the room view and then reopens the lobby.
            if (vo.code == 0)
            {
                if (vo.rid == MeVo.instance.Id) // 我被踢了
                {
                    MessageManager.Show(LanguageManager.GetWord("RedPacketReplayControl_900"), MessageManager.ShowType.NORMAL);

                    Singleton<RedPacketReplayRoomView>.Instance.CloseView(); // 先关闭
                    Singleton<RedPacketReplayEnterView>.Instance.OpenView(); // 再打开 重新打开大厅
                }
            }
            else
            {
                ErrorCodeManager.ShowError(vo.code);
            }
        }

        private void Fun_91_16(INetData receiveData)
        {
            Proto.ChainStartMsg_91_16 vo = new Proto.ChainStartMsg_91_16();
            vo.read(receiveData.GetMemoryStream());
            if (vo.code != 0)
            {
                ErrorCodeManager.ShowError(vo.code);
            }
        }

        /// <summary>
        /// 兑换
        /// </summary>
        /// <param name="type"></param>
        /// <param name="num"></param>
        public void Exchange(ExchangeType type, uint num)
        {
            // num is unsigned, so this check only rejects 0. For example, Exchange(Diam2Ingot, 0)
            // sends nothing, while any positive amount is sent with the type cast to byte.
            if(num <= 0)
            {
                return;
            }
            MemoryStream msMStream = new MemoryStream();
            Proto.Module_91.write_91_1(msMStream, (byte)type, num);
            AppNet.gameNet.send(msMStream, 91, 1);
        }

        /// <summary>
        /// 获取房间信息 房间列表
        /// </summary>
        public void GetRoomInfo()
        {
            // Opens the waiting view before sending the empty request; Fun_91_3 closes it when the
            // list arrives.
            Singleton<WaitingView>.Instance.OpenView();
            MemoryStream msMStream = new MemoryStream();
            AppNet.gameNet.send(msMStream, 91, 3);
        }

        public void Exit()
        {
            // Sends an empty quit request; the result arrives in Fun_91_12.
            MemoryStream msMStream = new MemoryStream();
            AppNet.gameNet.send(msMStream, 91, 12);
        }

        public void Join(JoinType type, ushort roomId)
        {
            // Gates joining on a balance of 100 ingots. With a balance of, say, 80, the player is
            // told that 100 are needed and the exchange view opens. The join is then sent only
            // when that view's ExchangeCallBack fires, which closes the view first. With 100 or
            // more, the join goes out at once.
            if(RedPacketReplayMode.Instance.Ingot < 100) //不足100元宝
            {
                MessageManager.Show(string.Format(LanguageManager.GetWord("RedPacketReplayControl_1000"), (byte)100), MessageManager.ShowType.NORMAL);
                Singleton<RedPacketReplayExchangeView>.Instance.Open(true);
                // The delegate captures type and roomId, so the delayed join uses the values from
                // this call.
                Singleton<RedPacketReplayExchangeView>.Instance.ExchangeCallBack = delegate(GameObject o)
                {
                    Singleton<RedPacketReplayExchangeView>.Instance.CloseView();
                    join(type, roomId);
                };
            }
            else
            {
                join(type, roomId);
            }
        }

        private void join(JoinType type, ushort roomId)
        {
            MemoryStream msMStream = new MemoryStream();
            Proto.Module_91.write_91_4(msMStream, (byte)type, roomId);
            AppNet.gameNet.send(msMStream, 91, 4);
        }

        public void Invite(ushort roomId)
        {
            // Sends the id of the room to invite others into; the reply and the chat line come
            // back through Fun_91_5.
            MemoryStream msMStream = new MemoryStream();
            Proto.Module_91.write_91_5(msMStream, roomId);
            AppNet.gameNet.send(msMStream, 91, 5);
        }

        public void Ready(OprReady oType)
        {
            // Sends Ready or Cancel as a single byte; Fun_91_6 reports the resulting state.
            MemoryStream msMStream = new MemoryStream();
            Proto.Module_91.write_91_6(msMStream, (byte)oType);
            AppNet.gameNet.send(msMStream, 91, 6);
        }

        public void Giving()
        {
            MemoryStream msMStream = new MemoryStream();
            Proto.Module_91.write_91_8(msMStream, string.Empty); // 发红包不发语句了
            AppNet.gameNet.send(msMStream, 91, 8);
        }

        public void Robbing()
        {
            // Empty request; Fun_91_11 reports the result.
            MemoryStream msMStream = new MemoryStream();
            AppNet.gameNet.send(msMStream, 91, 11);
        }

        public void Kick(UInt64 roleId)
        {
            // Sends the 64-bit role id of the player to remove; the outcome comes back in
            // Fun_91_15.
            MemoryStream msMStream = new MemoryStream();
            Proto.Module_91.write_91_15(msMStream, roleId);
            AppNet.gameNet.send(msMStream, 91, 15);
        }

        public void Begin()
        {
            // Empty start request. Only a failure code gets a visible response, in Fun_91_16.
            MemoryStream msMStream = new MemoryStream();
            AppNet.gameNet.send(msMStream, 91, 16);
        }
    }
}
