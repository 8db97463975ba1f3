using System.Collections.Generic;
using Com.Game.Module.Chat;
using com.game.module.test;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class ChatTests
    {
        [Fact]
        public void APrivateLineIsKeptAsReadAndTheAnswerAsUnread()
        {
            // The server takes the line to 30003 and the partner answers at once (10.3).
            GameServer.Server server = Client.Serve("on 10.2\nreply 10.2 u16 0 u64 30003 str stranger str hi str \"\" u8 0\n" +
                "reply 10.3 u8 0 str \"\" str hello u32 30003\n");
            try
            {
                Client.Connect();
                PrivateChatMode mode = Singleton<PrivateChatMode>.Instance;
                mode.PrivChatRecordDic.Remove(30003);
                Singleton<ChatControl>.Instance.ReqPrivateChat(30003, "hi", string.Empty, 0);
                Client.Frames(() => mode.PrivChatRecordDic.ContainsKey(30003) && mode.PrivChatRecordDic[30003].contentList.Count == 2);

                List<PrivChatRecord> lines = mode.PrivChatRecordDic[30003].contentList;
                Assert.Equal(("hi", true, true), (lines[0].content, lines[0].isSelf, lines[0].isRead));
                Assert.Equal(("hello", false, false), (lines[1].content, lines[1].isSelf, lines[1].isRead));
                Assert.Equal(30003ul, mode.PrivChatEventRoleId);
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
