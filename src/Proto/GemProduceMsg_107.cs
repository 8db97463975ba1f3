/*
 * Decodes module 107 message bodies from a MemoryStream; getCode packs 107 and the sub-id as 107 *
 * 256 + n, which gives 27393 for sub-id 1. Each read consumes its fields in a fixed order through
 * proto_util, using readLoopUByte for plain byte lists and PGemRank.readLoop for rank entries.
 */
using System.IO;
using System.Collections.Generic;
using PCustomDataType;

namespace Proto
{
    public class GemProduceGemInfoMsg_107_2
    {
        public uint score;

        public byte gemLvl;

        public byte times;

        public bool isOver;

        public List<byte> gemList = new List<byte>();

        public List<byte> scoreReward = new List<byte>();

        public List<byte> gemReward = new List<byte>();

        public GemProduceGemInfoMsg_107_2()
        {
        }

        public static int getCode()
        {
            return 107 * 256 + 2;
        }

        public void read(MemoryStream msdata)
        {

            // The fixed part comes first: a uint score, two bytes and a bool. Three counted byte
            // lists follow back to back, and each list's count is only reached after the previous
            // list is fully consumed.
            this.score = proto_util.readUInt(msdata);
            this.gemLvl = proto_util.readUByte(msdata);
            this.times = proto_util.readUByte(msdata);
            this.isOver = proto_util.readBool(msdata);
            // Each entry in these lists is a single byte, so every value is 0 to 255.
            proto_util.readLoopUByte(msdata, this.gemList);
            proto_util.readLoopUByte(msdata, this.scoreReward);
            proto_util.readLoopUByte(msdata, this.gemReward);
        }
    }
    public class GemProduceGetRewardMsg_107_6
    {
        public ushort code;

        public byte type;

        public byte index;

        public GemProduceGetRewardMsg_107_6()
        {
        }

        public static int getCode()
        {
            return 107 * 256 + 6;
        }

        public void read(MemoryStream msdata)
        {

            this.code = proto_util.readUShort(msdata);
            this.type = proto_util.readUByte(msdata);
            this.index = proto_util.readUByte(msdata);
        }
    }
    public class GemProduceMoveMsg_107_5
    {
        public ushort code;

        public bool isOver;

        public GemProduceMoveMsg_107_5()
        {
        }

        public static int getCode()
        {
            return 107 * 256 + 5;
        }

        public void read(MemoryStream msdata)
        {

            this.code = proto_util.readUShort(msdata);
            // isOver is read with readBool after the code; the same kind of flag also ends the
            // fixed part of GemProduceGemInfoMsg_107_2.
            this.isOver = proto_util.readBool(msdata);
        }
    }
    public class GemProduceRankInfoMsg_107_1
    {
        public uint historyMaxScore;

        public byte times;

        public List<PGemRank> list = new List<PGemRank>();

        public GemProduceRankInfoMsg_107_1()
        {
        }

        public static int getCode()
        {
            return 107 * 256 + 1;
        }

        public void read(MemoryStream msdata)
        {

            // The two scalars are read before the rank list, which is handed to PGemRank.readLoop
            // to be filled in place.
            this.historyMaxScore = proto_util.readUInt(msdata);
            this.times = proto_util.readUByte(msdata);
            PGemRank.readLoop(msdata, this.list);
        }
    }
    public class GemProduceRevertMsg_107_4
    {
        public ushort code;

        public GemProduceRevertMsg_107_4()
        {
        }

        public static int getCode()
        {
            return 107 * 256 + 4;
        }

        public void read(MemoryStream msdata)
        {

            this.code = proto_util.readUShort(msdata);
        }
    }
    public class GemProduceStartMsg_107_3
    {
        public ushort code;

        public GemProduceStartMsg_107_3()
        {
        }

        public static int getCode()
        {
            return 107 * 256 + 3;
        }

        public void read(MemoryStream msdata)
        {

            // Like GemProduceRevertMsg_107_4, this body holds only the ushort code, so read
            // consumes nothing else.
            this.code = proto_util.readUShort(msdata);
        }
    }
}
