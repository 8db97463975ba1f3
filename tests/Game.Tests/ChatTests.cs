using System.Collections.Generic;
using Com.Game.Module.Chat;
using Com.Game.Module.Friend;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class ChatTests
    {
        [Fact]
        public void TheChatButtonOpensTheChatWhereALineSaidComesBackWithTheAnswer()
        {
            // The shipped world: rose's world line pushed on entering; a line said (10.1) comes
            // back as the hero's with rose's answer (10.3); a line of spaces is not said.
            ServerLog log = new ServerLog();
            GameServer.Server server = Client.Serve(Client.Shipped, log);
            ChatView view = Singleton<ChatView>.Instance;
            try
            {
                Client.EnterWorld(server);
                // Friend requests and private lines unread (of earlier tests) send the chat button to the friends.
                Singleton<FriendMode>.Instance.askList.Clear();
                foreach (PrivChatVo vo in Singleton<PrivateChatMode>.Instance.PrivChatRecordDic.Values) Singleton<PrivateChatMode>.Instance.markMsgRead(vo);
                EngineLoop.Wait(21f); // the main screen's small chat shows a line 20 s, then the chat button again
                Client.TapShown("ViewTree/BaseLayer/MainView/left/btn_liaotian");
                Client.Frames(() => view.IsOpened);
                UILabel content = view.gameObject.transform.Find("content").GetComponent<UILabel>();
                Assert.Contains("[url=30003]rose[/url]: chat_welcome", content.text);

                EngineLoop.type(view.gameObject.transform.Find("input").gameObject, "  ");
                Client.Tap("ViewTree/MiddleLayer/ChatView/btn_send");
                EngineLoop.type(view.gameObject.transform.Find("input").gameObject, "chat_hello");
                Client.Tap("ViewTree/MiddleLayer/ChatView/btn_send");
                Client.Frames(() => content.text.Contains("chat_answer"));
                Assert.Contains("[url=10001]hero[/url]: chat_hello\n[url=30003]rose[/url]: chat_answer", content.text.Replace("\r", ""));
                Assert.Equal("", view.gameObject.transform.Find("input").GetComponent<UIInput>().value);
                Assert.Single(System.Text.RegularExpressions.Regex.Matches(log.ToString(), "request 10\\.1 "));
            }
            finally
            {
                view.CloseView();
                Client.Stop(server);
            }
        }

        [Fact]
        public void APrivateLineToAFriendShowsInTheFriendWindowWithTheAnswer()
        {
            // The shipped world takes the line to rose (10.2) and she answers at once (10.3, channel 7).
            const string view = "ViewTree/MiddleLayer/FriendView/";
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_friend");
                Client.TapShown(view + "left/btn_my_friend"); // friend requests waiting open the strangers' tab
                Client.Frames(() => EngineLoop.Find(view + "left/ScrollView/Grid/30003")?.activeInHierarchy == true);
                Client.Tap(view + "left/ScrollView/Grid/30003");
                EngineLoop.type(EngineLoop.Find(view + "right/bottom/inp_msg"), "chat_hello");
                Client.Tap(view + "right/bottom/btn_send");
                List<PrivChatRecord> lines = null;
                Client.Frames(() => (lines = Singleton<PrivateChatMode>.Instance.findPrivChat(30003)?.contentList) != null && lines[lines.Count - 1].content == "chat_answer");

                Client.Frames(() => EngineLoop.Dump(view + "right/TXT").Contains("chat_answer"));
                PrivChatRecord said = lines[lines.Count - 2], answer = lines[lines.Count - 1];
                Assert.Equal(("chat_hello", true, true), (said.content, said.isSelf, said.isRead));
                Assert.False(answer.isSelf);
                Assert.Contains("[UILabel \"chat_answer\"]", EngineLoop.Dump(view + "right/TXT"));
                Singleton<FriendView>.Instance.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
