/*
 * Decodes module 105 message bodies; getCode returns 105 * 256 + n, from 26881 for sub-id 1 to
 * 26889 for sub-id 9. Each read pulls fixed fields in order through proto_util and fills its list
 * in place with the readLoop of PPetBattleInfo, PPetBattleResult, PPetBattleMatch or
 * PPetBattleRank.
 */
using System.IO;
using System.Collections.Generic;
using PCustomDataType;

namespace Proto
{
    public class PetBattleActivityInfoMsg_105_1
    {
        public ushort time;

        public PetBattleActivityInfoMsg_105_1()
        {
        }

        public static int getCode()

        {
            return 105 * 256 + 1;
        }

        public void read(MemoryStream msdata)
        {

            // time is a ushort, so it spans 0 to 65535, unlike the byte-sized time in
            // PetBattleMatchInfoMsg_105_6.
            this.time = proto_util.readUShort(msdata);
        }
    }
    public class PetBattleBattleInfoMsg_105_8
    {
        public byte round;

        public byte remainTime;

        public List<PPetBattleInfo> list = new List<PPetBattleInfo>();

        public PetBattleBattleInfoMsg_105_8()
        {
        }

        public static int getCode()

        {
            return 105 * 256 + 8;
        }

        public void read(MemoryStream msdata)
        {

            // round and remainTime are bytes read before the battle list, and each stays within 0
            // to 255.
            this.round = proto_util.readUByte(msdata);
            this.remainTime = proto_util.readUByte(msdata);
            PPetBattleInfo.readLoop(msdata, this.list);
        }
    }
    public class PetBattleBattleResultMsg_105_9
    {
        public List<PPetBattleResult> list = new List<PPetBattleResult>();

        public PetBattleBattleResultMsg_105_9()
        {
        }

        public static int getCode()

        {
            return 105 * 256 + 9;
        }

        public void read(MemoryStream msdata)
        {

            // The result list is the whole body, with no code or counters before it.
            PPetBattleResult.readLoop(msdata, this.list);
        }
    }
    public class PetBattleChangeSeqMsg_105_7
    {
        public ushort code;

        public PetBattleChangeSeqMsg_105_7()
        {
        }

        public static int getCode()

        {
            return 105 * 256 + 7;
        }

        public void read(MemoryStream msdata)
        {

            // Only the ushort code is read.
            this.code = proto_util.readUShort(msdata);
        }
    }
    public class PetBattleInfoMsg_105_2
    {
        public byte section;

        public uint score;

        public ushort rank;

        public PetBattleInfoMsg_105_2()
        {
        }

        public static int getCode()

        {
            return 105 * 256 + 2;
        }

        public void read(MemoryStream msdata)
        {

            // The order is byte, uint, ushort, for section, score and rank; because the widths are
            // mixed, reordering them would shift every later read.
            this.section = proto_util.readUByte(msdata);
            this.score = proto_util.readUInt(msdata);
            this.rank = proto_util.readUShort(msdata);
        }
    }
    public class PetBattleMatchInfoMsg_105_6
    {
        public byte time;

        public List<PPetBattleMatch> list = new List<PPetBattleMatch>();

        public PetBattleMatchInfoMsg_105_6()
        {
        }

        public static int getCode()

        {
            return 105 * 256 + 6;
        }

        public void read(MemoryStream msdata)
        {

            // time is a single byte read before the match list, so it ranges 0 to 255.
            this.time = proto_util.readUByte(msdata);
            PPetBattleMatch.readLoop(msdata, this.list);
        }
    }
    public class PetBattleRankMsg_105_3
    {
        public byte page;

        public byte sum;

        public byte section;

        public List<PPetBattleRank> list = new List<PPetBattleRank>();

        public PetBattleRankMsg_105_3()
        {
        }

        public static int getCode()

        {
            return 105 * 256 + 3;
        }

        public void read(MemoryStream msdata)
        {

            // page, sum and section are three bytes read before the rank list, and all three are
            // under 256.
            this.page = proto_util.readUByte(msdata);
            this.sum = proto_util.readUByte(msdata);
            this.section = proto_util.readUByte(msdata);
            PPetBattleRank.readLoop(msdata, this.list);
        }
    }
    public class PetBattleStartMatchMsg_105_4
    {
        public ushort code;

        public PetBattleStartMatchMsg_105_4()
        {
        }

        public static int getCode()

        {
            return 105 * 256 + 4;
        }

        public void read(MemoryStream msdata)
        {

            // The start and stop match bodies both hold only the ushort code; getCode alone, 26884
            // here against 26885, separates them.
            this.code = proto_util.readUShort(msdata);
        }
    }
    public class PetBattleStopMatchMsg_105_5
    {
        public ushort code;

        public PetBattleStopMatchMsg_105_5()
        {
        }

        public static int getCode()

        {
            return 105 * 256 + 5;
        }

        public void read(MemoryStream msdata)
        {

            this.code = proto_util.readUShort(msdata);
        }
    }
}
