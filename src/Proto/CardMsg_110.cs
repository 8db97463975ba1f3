/*
 * Decodes the module 110 messages from a MemoryStream into plain classes of public fields. Each
 * class pairs a static getCode, which packs 110 into the high byte and its sub-id into the low
 * byte, with a read method that pulls fields from the stream in a fixed order through proto_util
 * readers and the readLoop helpers of PCard and PCardGroup. read must start on a stream positioned
 * at the start of the message body. Every reader call advances the stream, so the order of calls
 * inside read is the wire layout.
 */
using System.IO;
using System.Collections.Generic;
using PCustomDataType;

namespace Proto
{
    public class CardDrawMsg_110_3
    {
        public ushort code;

        public List<PCard> updateList = new List<PCard>();

        public CardDrawMsg_110_3()
        {
        }

        public static int getCode()
        {
            // 110 * 256 + 3 = 28163 (0x6E03); the sub-id must stay below 256, since 110 * 256 +
            // 256 already equals 111 * 256 and would spill into the next module's high byte.
            return 110 * 256 + 3;
        }

        public void read(MemoryStream msdata)
        {

            // The leading ushort code comes first on the wire, so it must be read before the card
            // list, or the list's count would be taken from the wrong bytes.
            this.code = proto_util.readUShort(msdata);
            // updateList is created with the object and handed to PCard.readLoop to be filled in
            // place; the call cannot replace the field itself, so updateList is not null after
            // read.
            PCard.readLoop(msdata, this.updateList);
        }
    }
    public class CardExploreMsg_110_13
    {
        public ushort code;

        public CardExploreMsg_110_13()
        {
        }

        public static int getCode()
        {
            return 110 * 256 + 13;
        }

        public void read(MemoryStream msdata)
        {

            this.code = proto_util.readUShort(msdata);
        }
    }
    public class CardGroupInfoMsg_110_5
    {
        public List<PCardGroup> list = new List<PCardGroup>();

        public CardGroupInfoMsg_110_5()
        {
        }

        public static int getCode()
        {
            return 110 * 256 + 5;
        }

        public void read(MemoryStream msdata)
        {

            // This body has no leading code; the group list starts at the first byte of the body.
            PCardGroup.readLoop(msdata, this.list);
        }
    }
    public class CardInfoMsg_110_1
    {
        public uint resetTimes;

        public uint drawTimes;

        public byte roundState;

        public List<PCard> list = new List<PCard>();

        public CardInfoMsg_110_1()
        {
        }

        public static int getCode()
        {
            return 110 * 256 + 1;
        }

        public void read(MemoryStream msdata)
        {

            // Two uints, then one byte, then the card list: the widths differ, so swapping
            // resetTimes and roundState, for example, would shift every later field.
            this.resetTimes = proto_util.readUInt(msdata);
            this.drawTimes = proto_util.readUInt(msdata);
            this.roundState = proto_util.readUByte(msdata);
            PCard.readLoop(msdata, this.list);
        }
    }
    public class CardOneKeyUpgradeInBagMsg_110_14
    {
        public ushort code;

        public CardOneKeyUpgradeInBagMsg_110_14()
        {
        }

        public static int getCode()
        {
            return 110 * 256 + 14;
        }

        public void read(MemoryStream msdata)
        {

            this.code = proto_util.readUShort(msdata);
        }
    }
    public class CardOneKeyUpgradeInGroupMsg_110_15
    {
        public ushort code;

        public byte groupId;

        public uint cardId;

        public uint newCardId;

        public CardOneKeyUpgradeInGroupMsg_110_15()
        {
        }

        public static int getCode()
        {
            return 110 * 256 + 15;
        }

        public void read(MemoryStream msdata)
        {

            // The layout is ushort, byte, uint, uint; groupId is a byte, so it ranges 0 to 255.
            this.code = proto_util.readUShort(msdata);
            this.groupId = proto_util.readUByte(msdata);
            this.cardId = proto_util.readUInt(msdata);
            this.newCardId = proto_util.readUInt(msdata);
        }
    }
    public class CardPutOnCardMsg_110_8
    {
        public ushort code;

        public byte groupId;

        public uint cardId;

        public CardPutOnCardMsg_110_8()
        {
        }

        public static int getCode()
        {
            return 110 * 256 + 8;
        }

        public void read(MemoryStream msdata)
        {

            this.code = proto_util.readUShort(msdata);
            this.groupId = proto_util.readUByte(msdata);
            this.cardId = proto_util.readUInt(msdata);
        }
    }
    public class CardResetMsg_110_4
    {
        public ushort code;

        public CardResetMsg_110_4()
        {
        }

        public static int getCode()
        {
            return 110 * 256 + 4;
        }

        public void read(MemoryStream msdata)
        {

            this.code = proto_util.readUShort(msdata);
        }
    }
    public class CardSmeltMsg_110_11
    {
        public ushort code;

        public CardSmeltMsg_110_11()
        {
        }

        public static int getCode()
        {
            // Returns 28171, the same value that CardUpgradeInBagMsg_110_11.getCode returns, so
            // getCode alone does not single out one of these two classes.
            return 110 * 256 + 11;
        }

        public void read(MemoryStream msdata)
        {

            this.code = proto_util.readUShort(msdata);
        }
    }
    public class CardSmeltMsg_110_12
    {
        public ushort code;

        public CardSmeltMsg_110_12()
        {
        }

        public static int getCode()
        {
            return 110 * 256 + 12;
        }

        public void read(MemoryStream msdata)
        {

            this.code = proto_util.readUShort(msdata);
        }
    }
    public class CardTakeOffCardMsg_110_9
    {
        public ushort code;

        public byte groupId;

        public uint cardId;

        public CardTakeOffCardMsg_110_9()
        {
        }

        public static int getCode()
        {
            return 110 * 256 + 9;
        }

        public void read(MemoryStream msdata)
        {

            // Reads exactly the same ushort, byte, uint sequence as CardPutOnCardMsg_110_8; only
            // getCode, 28169 here against 28168, tells the two apart.
            this.code = proto_util.readUShort(msdata);
            this.groupId = proto_util.readUByte(msdata);
            this.cardId = proto_util.readUInt(msdata);
        }
    }
    public class CardUnuseGroupMsg_110_7
    {
        public ushort code;

        public byte groupId;

        public CardUnuseGroupMsg_110_7()
        {
        }

        public static int getCode()
        {
            return 110 * 256 + 7;
        }

        public void read(MemoryStream msdata)
        {

            this.code = proto_util.readUShort(msdata);
            this.groupId = proto_util.readUByte(msdata);
        }
    }
    public class CardUpgradeInBagMsg_110_11
    {
        public ushort code;

        public uint newCardId;

        public uint num;

        public CardUpgradeInBagMsg_110_11()
        {
        }

        public static int getCode()
        {
            // 28171 again, shared with CardSmeltMsg_110_11, although this body carries two more
            // uints after the code.
            return 110 * 256 + 11;
        }

        public void read(MemoryStream msdata)
        {

            this.code = proto_util.readUShort(msdata);
            this.newCardId = proto_util.readUInt(msdata);
            this.num = proto_util.readUInt(msdata);
        }
    }
    public class CardUpgradeInGroupMsg_110_10
    {
        public ushort code;

        public byte groupId;

        public uint cardId;

        public uint newCardId;

        public CardUpgradeInGroupMsg_110_10()
        {
        }

        public static int getCode()
        {
            return 110 * 256 + 10;
        }

        public void read(MemoryStream msdata)
        {

            this.code = proto_util.readUShort(msdata);
            this.groupId = proto_util.readUByte(msdata);
            this.cardId = proto_util.readUInt(msdata);
            this.newCardId = proto_util.readUInt(msdata);
        }
    }
    public class CardUpgradeMsg_110_10
    {
        public ushort code;

        public uint newCardId;

        public CardUpgradeMsg_110_10()
        {
        }

        public static int getCode()
        {
            // Returns 28170, shared with CardUpgradeInGroupMsg_110_10, whose body also carries
            // groupId and cardId before newCardId, so the two classes read different layouts under
            // one code.
            return 110 * 256 + 10;
        }

        public void read(MemoryStream msdata)
        {

            this.code = proto_util.readUShort(msdata);
            this.newCardId = proto_util.readUInt(msdata);
        }
    }
}
