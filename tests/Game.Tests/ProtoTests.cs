/*
 * Checks the wire layer without the UI: struct lists written and read back through a MemoryStream,
 * a message read from a world script's reply bytes, a checksum-guarded read given one flipped bit,
 * DeepCopy of stat blocks, and the frame NetData.Encode builds. Reply parses a script and wraps
 * the first reply frame for a request in NetData, whose stream each message's read method
 * consumes. The Encode test sets the static AppNet.uniq and NetSocket.crypto, so it restores both
 * in finally.
 */
using System.Collections.Generic;
using System.IO;
using com.game;
using com.net;
using PCustomDataType;
using Proto;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class ProtoTests
    {
        /// <summary>The body of the first reply frame a world script gives for a request.</summary>
        private static NetData Reply(string script, string request)
        {
            GameServer.Script s = GameServer.Script.Parse(script);
            // Replies are keyed by the request's code, and only the first frame for it is used.
            return new NetData(s.Replies[GameServer.Script.Code(request)][0]);
        }

        [Fact]
        public void StructWithNestedListsAndChineseTextReadsBackAsWritten()
        {
            // Multi-byte UTF-8 names, an empty name, a type of 250 and a type with no subtypes
            // cover text encoding, byte range and an empty nested list.
            List<PAuctionHouseType> types = new List<PAuctionHouseType>
            {
                new PAuctionHouseType { type = 3, name = "装备", subtypes = new List<PAuctionHouseSubtype>
                    { new PAuctionHouseSubtype { subtype = 1, name = "武器" }, new PAuctionHouseSubtype { subtype = 2, name = "头盔" } } },
                new PAuctionHouseType { type = 250, name = "" },
            };
            MemoryStream ms = new MemoryStream();
            PAuctionHouseType.writeLoop(ms, types);
            ms.Position = 0;
            List<PAuctionHouseType> back = new List<PAuctionHouseType>();
            PAuctionHouseType.readLoop(ms, back);

            // Position equal to Length proves read consumed exactly the bytes write produced.
            Assert.Equal(ms.Length, ms.Position);
            Assert.Equal(2, back.Count);
            Assert.Equal(3, back[0].type);
            Assert.Equal("装备", back[0].name);
            Assert.Equal(new[] { "武器", "头盔" }, back[0].subtypes.ConvertAll(t => t.name));
            Assert.Equal(new byte[] { 1, 2 }, back[0].subtypes.ConvertAll(t => t.subtype));
            Assert.Equal(250, back[1].type);
            // An empty nested list reads back as an empty list, not as null.
            Assert.Empty(back[1].subtypes);
        }

        [Fact]
        public void ReplyReadsFromTheBytesTheStandInServerWrites()
        {
            NetData data = Reply("on 1.1\nreply 1.2 u16 3 str \"1.0 版\" u32 1700000000 u32 77 [ ]\n", "1.1");
            Assert.Equal(LoginSelectRoleMsg_1_2.getCode().ToString(), data.GetCMD());
            LoginSelectRoleMsg_1_2 msg = new LoginSelectRoleMsg_1_2();
            MemoryStream ms = data.GetMemoryStream();
            msg.read(ms);
            Assert.Equal(3, msg.code);
            Assert.Equal("1.0 版", msg.version);
            Assert.Equal(1700000000u, msg.time);
            Assert.Equal(77u, msg.cryptoInfo);
            Assert.Empty(msg.role);
            Assert.Equal(ms.Length, ms.Position);
        }

        [Fact]
        public void GuardedReadStopsOnABadChecksum()
        {
            const string script = "on 8.35\nreply 8.35 check u16 7 [ ]\n";
            DungeonDefendGuildEnterMsg_8_35 good = new DungeonDefendGuildEnterMsg_8_35();
            good.read(Reply(script, "8.35").GetMemoryStream());
            Assert.Equal(7, good.code);

            // A fresh reply each time, so flipping a bit does not touch the stream the good read
            // used.
            MemoryStream bad = Reply(script, "8.35").GetMemoryStream();
            // One bit in the fourth byte is changed; after the failed check, read stops at
            // position 4 and code keeps its default 0.
            bad.GetBuffer()[3] ^= 1;
            DungeonDefendGuildEnterMsg_8_35 msg = new DungeonDefendGuildEnterMsg_8_35();
            msg.read(bad);
            Assert.Equal(0, msg.code);
            Assert.Equal(4, bad.Position);
        }

        [Fact]
        public void AStatBlockCopiesWholeAndTheFieldsAfterItKeepTheirPlace()
        {
            PBaseAttr attr = new PBaseAttr { hpCur = 52000, hpFull = 52000, attPMax = 2200, fightPoint = 123456 };
            PBaseAttr copy = attr.DeepCopy();
            Assert.Equal(52000ul, copy.hpCur);
            Assert.Equal(2200ul, copy.attPMax);
            Assert.Equal(123456ul, copy.fightPoint);

            // The same attr block is used at top level and inside the trump entry, so the fields
            // after it (group, set, hp) show whether its copy shifted them.
            PBattleInfo info = new PBattleInfo { attr = attr, trumpList = { new PTrumpSetInfo { group = 2, petAttr = attr, set = 1, hp = 3000 } } };
            PTrumpSetInfo trump = Assert.Single(info.DeepCopy().trumpList);
            Assert.Equal(2, trump.group);
            Assert.Equal(3000u, trump.hp);
        }

        [Fact]
        public void EncodeLaysOutTheFrameAndWrapsUniq()
        {
            int uniq = AppNet.uniq;
            uint crypto = NetSocket.crypto;
            try
            {
                // With uniq at 65535, Encode writes 99 into the frame and leaves AppNet.uniq at
                // 99.
                AppNet.uniq = 65535;
                NetSocket.crypto = 0;
                byte[] f = NetData.Encode(new MemoryStream(new byte[] { 0xA, 0xB, 0xC }), 8, 35);
                // For a 13-byte frame the first two bytes hold 11; with crypto 0 the next four
                // stay zero, then come uniq 99, command 8.35 and the three body bytes.
                Assert.Equal(new byte[] { 0, 11, 0, 0, 0, 0, 0, 99, 8, 35, 0xA, 0xB, 0xC }, f);
                Assert.Equal(99, AppNet.uniq);

                NetSocket.crypto = 5;
                f = NetData.Encode(new MemoryStream(new byte[] { 1 }), 1, 0);
                // One body byte gives an 11-byte frame, so the length field is 9, and uniq moves
                // on from 99 to 100.
                Assert.Equal(new byte[] { 0, 9 }, new[] { f[0], f[1] });
                Assert.Equal(new byte[] { 0, 100 }, new[] { f[6], f[7] });
                // With crypto set, bytes 2 to 5 hold the checksum of the 5 bytes from offset 6:
                // uniq, command and body.
                Assert.Equal(ByteUtil.Number2Bytes(proto_util.CalcChecksum(f, 6, 5), 4), new[] { f[2], f[3], f[4], f[5] });
                Assert.NotEqual(0u, proto_util.CalcChecksum(f, 6, 5));
            }
            finally
            {
                AppNet.uniq = uniq;
                NetSocket.crypto = crypto;
            }
        }
    }
}
