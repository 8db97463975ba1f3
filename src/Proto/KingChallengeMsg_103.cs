/*
 * Decodes module 103 message bodies; getCode returns 103 * 256 + n, so sub-id 14 gives 26382. Most
 * read methods pull fixed fields from the stream in order through proto_util and fill lists in
 * place with the readLoop helpers of the P types. KingChallengeMsg_103_6 also fills a nested
 * PRobot through that object's own read. KingVoteTipsMsg_103_13 reads nothing at all.
 */
using System.IO;
using System.Collections.Generic;
using PCustomDataType;

namespace Proto
{
    public class KingChallengeMsg_103_6
    {
        public ushort code;

        public PRobot vsInfo = new PRobot();

        public KingChallengeMsg_103_6()
        {
        }

        public static int getCode()
        {
            return 103 * 256 + 6;
        }

        public void read(MemoryStream msdata)
        {

            // This is the only reader here that checks a checksum first. When the check fails it
            // throws before reading anything, so the message is never taken as a success.
            if (!proto_util.IsChecksumValid(msdata)) { throw new InvalidDataException("KingChallengeMsg_103_6 checksum mismatch"); }
            // The code must be read before vsInfo, because the PRobot data starts right after it
            // on the wire.
            this.code = proto_util.readUShort(msdata);
            // vsInfo is created at construction and filled in place, so it is never null, even
            // when the checksum check fails.
            this.vsInfo.read(msdata);
        }
    }
    public class KingChallengeResultMsg_103_7
    {
        public uint repu;

        public KingChallengeResultMsg_103_7()
        {
        }

        public static int getCode()
        {
            return 103 * 256 + 7;
        }

        public void read(MemoryStream msdata)
        {

            // The whole body is a single uint repu, with no leading code, unlike the challenge
            // message above.
            this.repu = proto_util.readUInt(msdata);
        }
    }
    public class KingEnemyMsg_103_4
    {
        public List<PKingEnemy> list = new List<PKingEnemy>();

        public KingEnemyMsg_103_4()
        {
        }

        public static int getCode()
        {
            return 103 * 256 + 4;
        }

        public void read(MemoryStream msdata)
        {

            // One counted list and nothing else; readLoop fills the list this object already
            // holds.
            PKingEnemy.readLoop(msdata, this.list);
        }
    }
    public class KingInfoMsg_103_2
    {
        public List<PKingInfo> info = new List<PKingInfo>();

        public KingInfoMsg_103_2()
        {
        }

        public static int getCode()
        {
            return 103 * 256 + 2;
        }

        public void read(MemoryStream msdata)
        {

            PKingInfo.readLoop(msdata, this.info);
        }
    }
    public class KingKingFigureMsg_103_14
    {
        public List<PKingFigure> figure = new List<PKingFigure>();

        public KingKingFigureMsg_103_14()
        {
        }

        public static int getCode()
        {
            return 103 * 256 + 14;
        }

        public void read(MemoryStream msdata)
        {

            // Like KingInfoMsg_103_2, the body is just one list, here of PKingFigure entries.
            PKingFigure.readLoop(msdata, this.figure);
        }
    }
    public class KingRepuRankMsg_103_3
    {
        public ushort selfPos;

        public List<PKingRepuRank> list = new List<PKingRepuRank>();

        public KingRepuRankMsg_103_3()
        {
        }

        public static int getCode()
        {
            return 103 * 256 + 3;
        }

        public void read(MemoryStream msdata)
        {

            // selfPos is a ushort, so it ranges 0 to 65535, and it is read before the rank list,
            // so it must come before the list's count.
            this.selfPos = proto_util.readUShort(msdata);
            PKingRepuRank.readLoop(msdata, this.list);
        }
    }
    public class KingSelfInfoMsg_103_5
    {
        public uint repu;

        public byte count;

        public byte max;

        public byte winCount;

        public KingSelfInfoMsg_103_5()
        {
        }

        public static int getCode()
        {
            return 103 * 256 + 5;
        }

        public void read(MemoryStream msdata)
        {

            // A uint is followed by three bytes, so count, max and winCount each fit in 0 to 255.
            this.repu = proto_util.readUInt(msdata);
            this.count = proto_util.readUByte(msdata);
            this.max = proto_util.readUByte(msdata);
            this.winCount = proto_util.readUByte(msdata);
        }
    }
    public class KingStageMsg_103_1
    {
        public byte stage;

        public KingStageMsg_103_1()
        {
        }

        public static int getCode()
        {
            return 103 * 256 + 1;
        }

        public void read(MemoryStream msdata)
        {

            // stage is one byte and is the entire body.
            this.stage = proto_util.readUByte(msdata);
        }
    }
    public class KingVoteInfoMsg_103_10
    {
        public byte voteCount;

        public byte voteMax;

        public KingVoteInfoMsg_103_10()
        {
        }

        public static int getCode()
        {
            return 103 * 256 + 10;
        }

        public void read(MemoryStream msdata)
        {

            // voteCount is read before voteMax; both are single bytes.
            this.voteCount = proto_util.readUByte(msdata);
            this.voteMax = proto_util.readUByte(msdata);
        }
    }
    public class KingVoteMsg_103_11
    {
        public ushort code;

        public ulong id;

        public byte voteCount;

        public KingVoteMsg_103_11()
        {
        }

        public static int getCode()
        {
            // 103 * 256 + 11 = 26379.
            return 103 * 256 + 11;
        }

        public void read(MemoryStream msdata)
        {

            this.code = proto_util.readUShort(msdata);
            // id is a ulong read with readULong, the widest field in this module, and it sits
            // between the code and the vote count.
            this.id = proto_util.readULong(msdata);
            this.voteCount = proto_util.readUByte(msdata);
        }
    }
    public class KingVoteRankMsg_103_8
    {
        public List<PKingVoteRank> list = new List<PKingVoteRank>();

        public KingVoteRankMsg_103_8()
        {
        }

        public static int getCode()
        {
            return 103 * 256 + 8;
        }

        public void read(MemoryStream msdata)
        {

            PKingVoteRank.readLoop(msdata, this.list);
        }
    }
    public class KingVoteRoleMsg_103_9
    {
        public List<PKingVoteRole> list = new List<PKingVoteRole>();

        public KingVoteRoleMsg_103_9()
        {
        }

        public static int getCode()
        {
            return 103 * 256 + 9;
        }

        public void read(MemoryStream msdata)
        {

            // PKingVoteRole.readLoop fills this list in place; the body has no other fields.
            PKingVoteRole.readLoop(msdata, this.list);
        }
    }
    public class KingVoteTipsMsg_103_13
    {
        public KingVoteTipsMsg_103_13()
        {
        }

        public static int getCode()
        {
            return 103 * 256 + 13;
        }

        /// <summary>
        /// read consumes no bytes, so the stream position is the same after the call as before it.
        /// </summary>
        public void read(MemoryStream msdata)
        {

        }
    }
}
