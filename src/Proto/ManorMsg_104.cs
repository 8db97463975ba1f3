/*
 * Decodes module 104 message bodies; getCode returns 104 * 256 + n, from 26625 for sub-id 1 to
 * 26633 for sub-id 9. Each read takes its fields in a fixed wire order through proto_util, and
 * PManor.readLoop fills the manor list in place. The wire order is set by read, not by the order
 * in which fields are declared.
 */
using System.IO;
using System.Collections.Generic;
using PCustomDataType;

namespace Proto
{
    public class ManorAuctionMsg_104_3
    {
        public ushort code;

        public uint mapId;

        public uint auctionPrice;

        public uint fund;

        public ManorAuctionMsg_104_3()
        {
        }

        public static int getCode()
        {
            return 104 * 256 + 3;
        }

        public void read(MemoryStream msdata)
        {

            // mapId, auctionPrice and fund are all uints, so swapping any two of them would not
            // shift later bytes but would swap their meanings.
            this.code = proto_util.readUShort(msdata);
            this.mapId = proto_util.readUInt(msdata);
            this.auctionPrice = proto_util.readUInt(msdata);
            this.fund = proto_util.readUInt(msdata);
        }
    }
    public class ManorBattleResultMsg_104_5
    {
        public byte result;

        public ManorBattleResultMsg_104_5()
        {
        }

        public static int getCode()
        {
            return 104 * 256 + 5;
        }

        public void read(MemoryStream msdata)
        {

            // result is one byte and is the whole body.
            this.result = proto_util.readUByte(msdata);
        }
    }
    public class ManorBuffWarInfoMsg_104_4
    {
        public uint score1;

        public uint score2;

        /// <summary>
        /// Both names start as string.Empty, so they are not null before read runs.
        /// </summary>
        public string guildName1 = string.Empty;

        public string guildName2 = string.Empty;

        public ManorBuffWarInfoMsg_104_4()
        {
        }

        public static int getCode()
        {
            return 104 * 256 + 4;
        }

        public void read(MemoryStream msdata)
        {

            // Strings and uints alternate on the wire, a name and then a score for each side,
            // while the fields are declared scores first; keep read in this order whatever the
            // declaration order.
            this.guildName1 = proto_util.readString(msdata);
            this.score1 = proto_util.readUInt(msdata);
            this.guildName2 = proto_util.readString(msdata);
            this.score2 = proto_util.readUInt(msdata);
        }
    }
    public class ManorChooseSideMsg_104_9
    {
        public ushort code;

        public uint mapId;

        public byte side;

        public ManorChooseSideMsg_104_9()
        {
        }

        public static int getCode()
        {
            return 104 * 256 + 9;
        }

        public void read(MemoryStream msdata)
        {

            // side is a single byte after the uint mapId.
            this.code = proto_util.readUShort(msdata);
            this.mapId = proto_util.readUInt(msdata);
            this.side = proto_util.readUByte(msdata);
        }
    }
    public class ManorGetGiftMsg_104_8
    {
        public ushort code;

        public uint mapId;

        public ManorGetGiftMsg_104_8()
        {
        }

        public static int getCode()
        {
            // 104 * 256 + 8 = 26632.
            return 104 * 256 + 8;
        }

        public void read(MemoryStream msdata)
        {

            this.code = proto_util.readUShort(msdata);
            this.mapId = proto_util.readUInt(msdata);
        }
    }
    public class ManorInfoMsg_104_1
    {
        public List<PManor> list = new List<PManor>();

        public ManorInfoMsg_104_1()
        {
        }

        public static int getCode()
        {
            return 104 * 256 + 1;
        }

        public void read(MemoryStream msdata)
        {

            // The manor list is the whole body.
            PManor.readLoop(msdata, this.list);
        }
    }
    public class ManorManorWarInfoMsg_104_6
    {
        public uint attackKill;

        public uint defendKill;

        public ManorManorWarInfoMsg_104_6()
        {
        }

        public static int getCode()
        {
            return 104 * 256 + 6;
        }

        public void read(MemoryStream msdata)
        {

            // Two uints with no leading code; attackKill comes first.
            this.attackKill = proto_util.readUInt(msdata);
            this.defendKill = proto_util.readUInt(msdata);
        }
    }
    public class ManorManorWarSelfKillMsg_104_7
    {
        public uint num;

        public ManorManorWarSelfKillMsg_104_7()
        {
        }

        public static int getCode()
        {
            return 104 * 256 + 7;
        }

        public void read(MemoryStream msdata)
        {

            // num is the only field, a single uint.
            this.num = proto_util.readUInt(msdata);
        }
    }
    public class ManorStateMsg_104_2
    {
        public byte state;

        public ManorStateMsg_104_2()
        {
        }

        public static int getCode()
        {
            return 104 * 256 + 2;
        }

        public void read(MemoryStream msdata)
        {

            // state is one byte and is the entire body, so it holds 0 to 255.
            this.state = proto_util.readUByte(msdata);
        }
    }
}
