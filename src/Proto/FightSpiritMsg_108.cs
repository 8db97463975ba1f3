/*
 * Decodes module 108 message bodies, whose getCode values run upward from 108 * 256 + 1 = 27649,
 * by reading fields in a fixed order through proto_util and the readLoop helpers of PFightSpirit
 * and PWorkFightSpirit.
 */
using System.IO;
using System.Collections.Generic;
using PCustomDataType;

namespace Proto
{
    public class FightSpiritActiveMsg_108_2
    {
        public ushort code;

        public uint fsId;

        public FightSpiritActiveMsg_108_2()
        {
        }

        public static int getCode()
        {
            return 108 * 256 + 2;
        }

        public void read(MemoryStream msdata)
        {

            this.code = proto_util.readUShort(msdata);
            this.fsId = proto_util.readUInt(msdata);
        }
    }
    public class FightSpiritInfoMsg_108_1
    {
        public List<PFightSpirit> list = new List<PFightSpirit>();

        public FightSpiritInfoMsg_108_1()
        {
        }

        public static int getCode()
        {
            return 108 * 256 + 1;
        }

        public void read(MemoryStream msdata)
        {

            // The whole body is one counted list, with no leading code.
            PFightSpirit.readLoop(msdata, this.list);
        }
    }
    public class FightSpiritUpgradeSkillMsg_108_4
    {
        public ushort code;

        public uint fsId;

        public uint skillId;

        public uint newSkillId;

        public FightSpiritUpgradeSkillMsg_108_4()
        {
        }

        public static int getCode()
        {
            return 108 * 256 + 4;
        }

        public void read(MemoryStream msdata)
        {

            // skillId is read before newSkillId, and both follow fsId, so the three uints must not
            // be reordered.
            this.code = proto_util.readUShort(msdata);
            this.fsId = proto_util.readUInt(msdata);
            this.skillId = proto_util.readUInt(msdata);
            this.newSkillId = proto_util.readUInt(msdata);
        }
    }
    public class FightSpiritWorkMsg_108_3
    {
        public ushort code;

        public uint fsId;

        public byte state;

        public List<PWorkFightSpirit> work = new List<PWorkFightSpirit>();

        public FightSpiritWorkMsg_108_3()
        {
        }

        public static int getCode()
        {
            return 108 * 256 + 3;
        }

        public void read(MemoryStream msdata)
        {

            // The work list is read last, after the single state byte, so its count starts right
            // after that byte.
            this.code = proto_util.readUShort(msdata);
            this.fsId = proto_util.readUInt(msdata);
            this.state = proto_util.readUByte(msdata);
            PWorkFightSpirit.readLoop(msdata, this.work);
        }
    }
}
