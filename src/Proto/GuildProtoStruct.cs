/*
 * Holds client-side message types that each turn one incoming binary payload from a MemoryStream
 * into public fields, covering gift, role and guild messages. Every class follows the same
 * pattern: a parameterless constructor, a static getCode that returns a fixed integer for that
 * message, and a read method that pulls values from the stream in declaration order using
 * proto_util readers or the nested PCustomDataType types. read has no length or type tag to go by,
 * so the order and width of each call is the layout; the only exception to reading straight
 * through is RoleAttrMsg_3_4, which first checks the stream with proto_util.IsChecksumValid.
 */
namespace Proto
{
    /// <summary>
    /// Result of a gift request with a status code, a list of key/value goods entries and a
    /// trailing text field.
    /// </summary>
    public class GiftQqInviteFriendMsg_29_39
    {
        public ushort code;
        public System.Collections.Generic.List<PCustomDataType.PKeyValue> goodsList = new System.Collections.Generic.List<PCustomDataType.PKeyValue>();
        public string content = string.Empty;

        public GiftQqInviteFriendMsg_29_39() {}
        /// <summary>
        /// The value 7463 equals 29*256+39, matching the two numbers in the class name; the other
        /// getCode values in this document follow the same arithmetic, for example 772 = 3*256+4.
        /// </summary>
        public static int getCode()
        {
            return 7463;
        }
        /// <summary>
        /// The string is read last, after the variable-length goods list, so content is only
        /// correct if readLoop leaves the stream exactly at the end of the list.
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            // goodsList is created with the instance so readLoop always has a target; read does
            // not clear it first, so reusing one instance for a second payload leaves the list to
            // whatever readLoop does with existing entries.
            PCustomDataType.PKeyValue.readLoop(msdata, goodsList);
            content = proto_util.readString(msdata);
        }
    }
}
namespace Proto
{
    /// <summary>
    /// Status code followed by one state byte; nothing here interprets either value.
    /// </summary>
    public class GiftSdkBindRewardMsg_29_46
    {
        public ushort code;
        public byte rewardState;

        public GiftSdkBindRewardMsg_29_46() {}
        public static int getCode()
        {
            return 7470;
        }
        /// <summary>
        /// Two fixed-width reads, ushort then byte, in that order.
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            rewardState = proto_util.readUByte(msdata);
        }
    }
}
namespace Proto
{
    /// <summary>
    /// Two single-byte values, times then status, with no leading status code unlike most reply
    /// messages here.
    /// </summary>
    public class GiftSignInfoMsg_29_3
    {
        public byte times;
        public byte status;

        public GiftSignInfoMsg_29_3() {}
        public static int getCode()
        {
            return 7427;
        }
        /// <summary>
        /// Swapping these two lines would still compile but would put each byte into the other
        /// field, since both share a type.
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {
            times = proto_util.readUByte(msdata);
            status = proto_util.readUByte(msdata);
        }
    }
}
namespace Proto
{
    /// <summary>
    /// Wraps a single list of PSuperGift entries and nothing else.
    /// </summary>
    public class GiftSuperGiftInfoMsg_29_30
    {
        public System.Collections.Generic.List<PCustomDataType.PSuperGift> info = new System.Collections.Generic.List<PCustomDataType.PSuperGift>();

        public GiftSuperGiftInfoMsg_29_30() {}
        public static int getCode()
        {
            return 7454;
        }
        /// <summary>
        /// The entire payload is handed to PSuperGift.readLoop, so the list format alone decides
        /// how many bytes are consumed.
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {
            PCustomDataType.PSuperGift.readLoop(msdata, info);
        }
    }
}
namespace Proto
{
    /// <summary>
    /// Carries only a list of PPayActivityUpdate records.
    /// </summary>
    public class GiftUpdatePayActivityInfoMsg_29_15
    {
        public System.Collections.Generic.List<PCustomDataType.PPayActivityUpdate> info = new System.Collections.Generic.List<PCustomDataType.PPayActivityUpdate>();

        public GiftUpdatePayActivityInfoMsg_29_15() {}
        public static int getCode()
        {
            return 7439;
        }
        public void read(System.IO.MemoryStream msdata)
        {
            PCustomDataType.PPayActivityUpdate.readLoop(msdata, info);
        }
    }
}
namespace Proto
{
    /// <summary>
    /// One uint id followed by three separate bytes for index, count and state.
    /// </summary>
    public class GiftUpdateSuperGiftInfoMsg_29_31
    {
        public uint id;
        public byte index;
        public byte count;
        public byte state;

        public GiftUpdateSuperGiftInfoMsg_29_31() {}
        public static int getCode()
        {
            return 7455;
        }
        /// <summary>
        /// The id is read as a uint and the next three as single bytes; changing any width shifts
        /// every later field.
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {
            id = proto_util.readUInt(msdata);
            index = proto_util.readUByte(msdata);
            count = proto_util.readUByte(msdata);
            state = proto_util.readUByte(msdata);
        }
    }
}
namespace Proto
{
    /// <summary>
    /// Carries only a list of PSuperGiftLimit records, filled by that type's readLoop.
    /// </summary>
    public class GiftUpdateSuperGiftLimitMsg_29_33
    {
        public System.Collections.Generic.List<PCustomDataType.PSuperGiftLimit> data = new System.Collections.Generic.List<PCustomDataType.PSuperGiftLimit>();

        public GiftUpdateSuperGiftLimitMsg_29_33() {}
        public static int getCode()
        {
            return 7457;
        }
        public void read(System.IO.MemoryStream msdata)
        {
            PCustomDataType.PSuperGiftLimit.readLoop(msdata, data);
        }
    }
}
namespace Proto
{
    /// <summary>
    /// Two single-byte values, first-pay state then reward id.
    /// </summary>
    public class GiftVipPayInfoMsg_29_9
    {
        public byte firstPayState;
        public byte rewardId;

        public GiftVipPayInfoMsg_29_9() {}
        public static int getCode()
        {
            return 7433;
        }
        public void read(System.IO.MemoryStream msdata)
        {
            firstPayState = proto_util.readUByte(msdata);
            rewardId = proto_util.readUByte(msdata);
        }
    }
}
namespace Proto
{
    /// <summary>
    /// Holds one PWeixinGift that is built with the message so read can fill it in place.
    /// </summary>
    public class GiftWeixinGiftMsg_29_17
    {
        public PCustomDataType.PWeixinGift info = new PCustomDataType.PWeixinGift();

        public GiftWeixinGiftMsg_29_17() {}
        public static int getCode()
        {
            return 7441;
        }
        /// <summary>
        /// All parsing is delegated to PWeixinGift.read; this class adds no fields of its own.
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {
            info.read(msdata);
        }
    }
}
namespace Proto
{
    /// <summary>
    /// Role id plus a PBaseAttr block, guarded by a checksum test on the stream before any field is
    /// read.
    /// </summary>
    public class RoleAttrMsg_3_4
    {
        public ulong id;
        public PCustomDataType.PBaseAttr attr = new PCustomDataType.PBaseAttr();

        public RoleAttrMsg_3_4() {}
        public static int getCode()
        {
            return 772;
        }
        public void read(System.IO.MemoryStream msdata)
        {
            // When IsChecksumValid returns false, read returns at once: id keeps its previous
            // value (0 on a fresh instance) and attr keeps what it already held, so the caller
            // sees no change rather than an error.
            if (!proto_util.IsChecksumValid(msdata))
            {
                return;
            }
            // The id is read as a ulong before attr, so attr.read starts right after it.
            id = proto_util.readULong(msdata);
            attr.read(msdata);
        }
    }
}
namespace Proto
{
    /// <summary>
    /// Status code, a ulong role id and the new name as a string.
    /// </summary>
    public class RoleChangeNameMsg_3_7
    {
        public ushort code;
        public ulong id;
        public string newName = string.Empty;

        public RoleChangeNameMsg_3_7() {}
        public static int getCode()
        {
            return 775;
        }
        /// <summary>
        /// The string comes last; the two fixed-width fields before it must be read first to reach
        /// it.
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            id = proto_util.readULong(msdata);
            newName = proto_util.readString(msdata);
        }
    }
}
namespace Proto
{
    /// <summary>
    /// Status code followed by a single byte pk mode value.
    /// </summary>
    public class RoleChangePkModeMsg_3_53
    {
        public ushort code;
        public byte pkMode;

        public RoleChangePkModeMsg_3_53() {}
        public static int getCode()
        {
            return 821;
        }
        public void read(System.IO.MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            pkMode = proto_util.readUByte(msdata);
        }
    }
}
namespace Proto
{
    /// <summary>
    /// Holds only a status code.
    /// </summary>
    public class RoleCheckChnameMsg_3_8
    {
        public ushort code;

        public RoleCheckChnameMsg_3_8() {}
        public static int getCode()
        {
            return 776;
        }
        public void read(System.IO.MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }
    }
}
namespace Proto
{
    /// <summary>
    /// World level as a ushort and a percentage as a uint; the code keeps addPercent as a raw
    /// integer and does no scaling.
    /// </summary>
    public class RoleExpBuffMsg_3_52
    {
        public ushort worldLvl;
        public uint addPercent;

        public RoleExpBuffMsg_3_52() {}
        public static int getCode()
        {
            return 820;
        }
        /// <summary>
        /// Reads the ushort before the uint, matching field order.
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {
            worldLvl = proto_util.readUShort(msdata);
            addPercent = proto_util.readUInt(msdata);
        }
    }
}
namespace Proto
{
    /// <summary>
    /// Experience gain as a uint plus a single byte flag, kept as a byte and not converted to bool.
    /// </summary>
    public class RoleExpIncMsg_3_10
    {
        public uint inc;
        public byte hasWorldExp;

        public RoleExpIncMsg_3_10() {}
        public static int getCode()
        {
            return 778;
        }
        public void read(System.IO.MemoryStream msdata)
        {
            inc = proto_util.readUInt(msdata);
            hasWorldExp = proto_util.readUByte(msdata);
        }
    }
}
namespace Proto
{
    /// <summary>
    /// Carries only a list of PGmZhy records.
    /// </summary>
    public class RoleGmZhyListMsg_3_50
    {
        public System.Collections.Generic.List<PCustomDataType.PGmZhy> zhyList = new System.Collections.Generic.List<PCustomDataType.PGmZhy>();

        public RoleGmZhyListMsg_3_50() {}
        public static int getCode()
        {
            return 818;
        }
        public void read(System.IO.MemoryStream msdata)
        {
            PCustomDataType.PGmZhy.readLoop(msdata, zhyList);
        }
    }
}
namespace Proto
{
    /// <summary>
    /// Purchase info with five ushort values and one uint; gold is the only uint, placed between
    /// diam and batchDiam.
    /// </summary>
    public class RoleGoldBuyInfoMsg_3_42
    {
        public ushort code;
        public ushort times;
        public ushort remainTimes;
        public ushort diam;
        public uint gold;
        public ushort batchDiam;

        public RoleGoldBuyInfoMsg_3_42() {}
        public static int getCode()
        {
            return 810;
        }
        /// <summary>
        /// The fifth read is a uint, not a ushort, so batchDiam is taken from after the wider gold
        /// value.
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            times = proto_util.readUShort(msdata);
            remainTimes = proto_util.readUShort(msdata);
            diam = proto_util.readUShort(msdata);
            gold = proto_util.readUInt(msdata);
            batchDiam = proto_util.readUShort(msdata);
        }
    }
}
namespace Proto
{
    /// <summary>
    /// Status code followed by a list of PKeyValue entries.
    /// </summary>
    public class RoleGoldBuyMsg_3_43
    {
        public ushort code;
        public System.Collections.Generic.List<PCustomDataType.PKeyValue> critList = new System.Collections.Generic.List<PCustomDataType.PKeyValue>();

        public RoleGoldBuyMsg_3_43() {}
        public static int getCode()
        {
            return 811;
        }
        /// <summary>
        /// The code is read before the list, so readLoop starts right after it.
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            PCustomDataType.PKeyValue.readLoop(msdata, critList);
        }
    }
}
namespace Proto
{
    /// <summary>
    /// Declares no fields, so it carries only the fact that the message arrived.
    /// </summary>
    public class RoleHpMpChangeMsg_3_6
    {

        public RoleHpMpChangeMsg_3_6() {}
        public static int getCode()
        {
            return 774;
        }
        /// <summary>
        /// Reads nothing; the stream position is left exactly as it was passed in.
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {
        }
    }
}
namespace Proto
{
    /// <summary>
    /// Holds one PRoleAttr filled in place by its own read.
    /// </summary>
    public class RoleInfoMsg_3_1
    {
        public PCustomDataType.PRoleAttr role = new PCustomDataType.PRoleAttr();

        public RoleInfoMsg_3_1() {}
        public static int getCode()
        {
            return 769;
        }
        public void read(System.IO.MemoryStream msdata)
        {
            role.read(msdata);
        }
    }
}
namespace Proto
{
    /// <summary>
    /// Carries a list of PBuff records in a field named list.
    /// </summary>
    public class RoleListMsg_3_2
    {
        public System.Collections.Generic.List<PCustomDataType.PBuff> list = new System.Collections.Generic.List<PCustomDataType.PBuff>();

        public RoleListMsg_3_2() {}
        public static int getCode()
        {
            return 770;
        }
        public void read(System.IO.MemoryStream msdata)
        {
            PCustomDataType.PBuff.readLoop(msdata, list);
        }
    }
}
namespace Proto
{
    /// <summary>
    /// Holds a single uint maximum fight point value.
    /// </summary>
    public class RoleMaxFightPointMsg_3_52
    {
        public uint maxFightPoint;

        public RoleMaxFightPointMsg_3_52() {}
        public static int getCode()
        {
            return 820;
        }
        public void read(System.IO.MemoryStream msdata)
        {
            maxFightPoint = proto_util.readUInt(msdata);
        }
    }
}
namespace Proto
{
    /// <summary>
    /// A uint time value followed by one byte named cm.
    /// </summary>
    public class RoleOnlineTimeMsg_3_30
    {
        public uint time;
        public byte cm;

        public RoleOnlineTimeMsg_3_30() {}
        public static int getCode()
        {
            return 798;
        }
        public void read(System.IO.MemoryStream msdata)
        {
            time = proto_util.readUInt(msdata);
            cm = proto_util.readUByte(msdata);
        }
    }
}
namespace Proto
{
    /// <summary>
    /// The type byte comes before the uint point value in the stream.
    /// </summary>
    public class RolePointMsg_3_51
    {
        public byte type;
        public uint point;

        public RolePointMsg_3_51() {}
        public static int getCode()
        {
            return 819;
        }
        public void read(System.IO.MemoryStream msdata)
        {
            type = proto_util.readUByte(msdata);
            point = proto_util.readUInt(msdata);
        }
    }
}
namespace Proto
{
    /// <summary>
    /// Status code, type byte, ulong id and two ushort coordinates.
    /// </summary>
    public class RoleReviveMsg_3_20
    {
        public ushort code;
        public byte type;
        public ulong id;
        public ushort x;
        public ushort y;

        public RoleReviveMsg_3_20() {}
        public static int getCode()
        {
            return 788;
        }
        /// <summary>
        /// Five reads in fixed order; x and y are ushort here, so they cover a smaller range than
        /// the uint coordinates in RoleSyncMsg_3_44.
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            type = proto_util.readUByte(msdata);
            id = proto_util.readULong(msdata);
            x = proto_util.readUShort(msdata);
            y = proto_util.readUShort(msdata);
        }
    }
}
namespace Proto
{
    /// <summary>
    /// Purchase info made entirely of ushort values; gold here is a ushort, unlike the uint gold in
    /// RoleGoldBuyInfoMsg_3_42, so the two layouts cannot be swapped.
    /// </summary>
    public class RoleSilverBuyInfoMsg_3_42
    {
        public ushort code;
        public ushort times;
        public ushort remainTimes;
        public ushort gold;
        public ushort batchGold;

        public RoleSilverBuyInfoMsg_3_42() {}
        public static int getCode()
        {
            return 810;
        }
        /// <summary>
        /// Five ushort reads in a row; the fields differ only by position, so order is the sole
        /// thing that maps each value.
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            times = proto_util.readUShort(msdata);
            remainTimes = proto_util.readUShort(msdata);
            gold = proto_util.readUShort(msdata);
            batchGold = proto_util.readUShort(msdata);
        }
    }
}
namespace Proto
{
    /// <summary>
    /// Status code followed by a type byte.
    /// </summary>
    public class RoleSilverBuyMsg_3_43
    {
        public ushort code;
        public byte type;

        public RoleSilverBuyMsg_3_43() {}
        public static int getCode()
        {
            return 811;
        }
        public void read(System.IO.MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            type = proto_util.readUByte(msdata);
        }
    }
}
namespace Proto
{
    /// <summary>
    /// Position update: uint id, state byte, uint x and y, and a direction byte.
    /// </summary>
    public class RoleSyncMsg_3_44
    {
        public uint id;
        public byte state;
        public uint x;
        public uint y;
        public byte dir;

        public RoleSyncMsg_3_44() {}
        public static int getCode()
        {
            return 812;
        }
        /// <summary>
        /// The id is read as a uint here, while other role messages in this document read ids as
        /// ulong.
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {
            id = proto_util.readUInt(msdata);
            state = proto_util.readUByte(msdata);
            x = proto_util.readUInt(msdata);
            y = proto_util.readUInt(msdata);
            dir = proto_util.readUByte(msdata);
        }
    }
}
namespace Proto
{
    /// <summary>
    /// Level as a ushort and both experience values as ulong.
    /// </summary>
    public class RoleUpgradeMsg_3_11
    {
        public ushort lvl;
        public ulong exp;
        public ulong expFull;

        public RoleUpgradeMsg_3_11() {}
        public static int getCode()
        {
            return 779;
        }
        public void read(System.IO.MemoryStream msdata)
        {
            lvl = proto_util.readUShort(msdata);
            exp = proto_util.readULong(msdata);
            expFull = proto_util.readULong(msdata);
        }
    }
}
namespace Proto
{
    /// <summary>
    /// Status code followed by a type byte.
    /// </summary>
    public class RoleVigourBuyMsg_3_40
    {
        public ushort code;
        public byte type;

        public RoleVigourBuyMsg_3_40() {}
        public static int getCode()
        {
            return 808;
        }
        public void read(System.IO.MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            type = proto_util.readUByte(msdata);
        }
    }
}
namespace Proto
{
    /// <summary>
    /// Holds only a status code.
    /// </summary>
    public class RoleVigourGiftGetMsg_3_39
    {
        public ushort code;

        public RoleVigourGiftGetMsg_3_39() {}
        public static int getCode()
        {
            return 807;
        }
        public void read(System.IO.MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }
    }
}
namespace Proto
{
    /// <summary>
    /// Carries only a list of PVigourGiftInfo records.
    /// </summary>
    public class RoleVigourGiftInfoMsg_3_38
    {
        public System.Collections.Generic.List<PCustomDataType.PVigourGiftInfo> list = new System.Collections.Generic.List<PCustomDataType.PVigourGiftInfo>();

        public RoleVigourGiftInfoMsg_3_38() {}
        public static int getCode()
        {
            return 806;
        }
        public void read(System.IO.MemoryStream msdata)
        {
            PCustomDataType.PVigourGiftInfo.readLoop(msdata, list);
        }
    }
}
namespace Proto
{
    /// <summary>
    /// Five ushort values describing current vigour, its cap, cost, buy time and a count.
    /// </summary>
    public class RoleVigourInfoMsg_3_41
    {
        public ushort vigour;
        public ushort vigourFull;
        public ushort diam;
        public ushort buyTime;
        public ushort times;

        public RoleVigourInfoMsg_3_41() {}
        public static int getCode()
        {
            return 809;
        }
        public void read(System.IO.MemoryStream msdata)
        {
            vigour = proto_util.readUShort(msdata);
            vigourFull = proto_util.readUShort(msdata);
            diam = proto_util.readUShort(msdata);
            buyTime = proto_util.readUShort(msdata);
            times = proto_util.readUShort(msdata);
        }
    }
}
namespace Proto
{
    /// <summary>
    /// Level byte, uint experience and a feed flag byte.
    /// </summary>
    public class GuildAnimalMsg_31_63
    {
        public byte lvl;
        public uint exp;
        public byte isFeed;

        public GuildAnimalMsg_31_63() {}
        public static int getCode()
        {
            return 7999;
        }
        public void read(System.IO.MemoryStream msdata)
        {
            lvl = proto_util.readUByte(msdata);
            exp = proto_util.readUInt(msdata);
            isFeed = proto_util.readUByte(msdata);
        }
    }
}
namespace Proto
{
    /// <summary>
    /// Status code plus a list of PGuildApplyMember entries; GuildApproveListMsg_31_12 has the same
    /// layout with its own getCode value.
    /// </summary>
    public class GuildApproveListMsg_31_11
    {
        public ushort code;
        public System.Collections.Generic.List<PCustomDataType.PGuildApplyMember> list = new System.Collections.Generic.List<PCustomDataType.PGuildApplyMember>();

        public GuildApproveListMsg_31_11() {}
        public static int getCode()
        {
            return 7947;
        }
        public void read(System.IO.MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            PCustomDataType.PGuildApplyMember.readLoop(msdata, list);
        }
    }
}
namespace Proto
{
    /// <summary>
    /// Same fields and read order as GuildApproveListMsg_31_11; only getCode differs, 7948 here.
    /// </summary>
    public class GuildApproveListMsg_31_12
    {
        public ushort code;
        public System.Collections.Generic.List<PCustomDataType.PGuildApplyMember> list = new System.Collections.Generic.List<PCustomDataType.PGuildApplyMember>();

        public GuildApproveListMsg_31_12() {}
        public static int getCode()
        {
            return 7948;
        }
        public void read(System.IO.MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            PCustomDataType.PGuildApplyMember.readLoop(msdata, list);
        }
    }
}
namespace Proto
{
    /// <summary>
    /// Status code followed by a uint guild id.
    /// </summary>
    public class GuildApproveMsg_31_11
    {
        public ushort code;
        public uint guildId;

        public GuildApproveMsg_31_11() {}
        public static int getCode()
        {
            return 7947;
        }
        public void read(System.IO.MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            guildId = proto_util.readUInt(msdata);
        }
    }
}
namespace Proto
{
    /// <summary>
    /// Holds only a status code.
    /// </summary>
    public class GuildApproveMsg_31_12
    {
        public ushort code;

        public GuildApproveMsg_31_12() {}
        public static int getCode()
        {
            return 7948;
        }
        public void read(System.IO.MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }
    }
}
namespace Proto
{
    /// <summary>
    /// Status code followed by a uint id.
    /// </summary>
    public class GuildAuctionMsg_31_52
    {
        public ushort code;
        public uint id;

        public GuildAuctionMsg_31_52() {}
        public static int getCode()
        {
            return 7988;
        }
        public void read(System.IO.MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            id = proto_util.readUInt(msdata);
        }
    }
}
namespace Proto
{
    /// <summary>
    /// Status code followed by two nested structures, each created with the instance and filled in
    /// place.
    /// </summary>
    public class GuildBasicInfoMsg_31_6
    {
        public ushort code;
        public PCustomDataType.PGuildBase info = new PCustomDataType.PGuildBase();
        public PCustomDataType.PGuildOtherInfo other = new PCustomDataType.PGuildOtherInfo();

        public GuildBasicInfoMsg_31_6() {}
        public static int getCode()
        {
            return 7942;
        }
        /// <summary>
        /// info must be read before other because the stream gives no marker where one ends and the
        /// next begins.
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            info.read(msdata);
            other.read(msdata);
        }
    }
}
namespace Proto
{
    /// <summary>
    /// Holds a single type byte.
    /// </summary>
    public class GuildBossEndTypeMsg_31_32
    {
        public byte type;

        public GuildBossEndTypeMsg_31_32() {}
        public static int getCode()
        {
            return 7968;
        }
        public void read(System.IO.MemoryStream msdata)
        {
            type = proto_util.readUByte(msdata);
        }
    }
}
namespace Proto
{
    /// <summary>
    /// Boss state: six single-byte fields followed by the current and full boss HP as uint.
    /// </summary>
    public class GuildBossInfoMsg_31_27
    {
        public byte seqId;
        public byte isOpen;
        public byte peopleNum;
        public byte roomFull;
        public byte enterTimes;
        public byte totalEnterTimes;
        public uint bossHp;
        public uint bossHpFull;

        public GuildBossInfoMsg_31_27() {}
        public static int getCode()
        {
            return 7963;
        }
        /// <summary>
        /// The six byte reads come first and the two uint reads last; a change in any width moves
        /// both HP values.
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {
            seqId = proto_util.readUByte(msdata);
            isOpen = proto_util.readUByte(msdata);
            peopleNum = proto_util.readUByte(msdata);
            roomFull = proto_util.readUByte(msdata);
            enterTimes = proto_util.readUByte(msdata);
            totalEnterTimes = proto_util.readUByte(msdata);
            bossHp = proto_util.readUInt(msdata);
            bossHpFull = proto_util.readUInt(msdata);
        }
    }
}
namespace Proto
{
    /// <summary>
    /// Two uint values, loop then rest time.
    /// </summary>
    public class GuildBossLoopAndTimeMsg_31_33
    {
        public uint loop;
        public uint restTime;

        public GuildBossLoopAndTimeMsg_31_33() {}
        public static int getCode()
        {
            return 7969;
        }
        public void read(System.IO.MemoryStream msdata)
        {
            loop = proto_util.readUInt(msdata);
            restTime = proto_util.readUInt(msdata);
        }
    }
}
namespace Proto
{
    /// <summary>
    /// Status code followed by a seq id byte.
    /// </summary>
    public class GuildBossOpenMsg_31_29
    {
        public ushort code;
        public byte seqId;

        public GuildBossOpenMsg_31_29() {}
        public static int getCode()
        {
            return 7965;
        }
        public void read(System.IO.MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            seqId = proto_util.readUByte(msdata);
        }
    }
}
namespace Proto
{
    /// <summary>
    /// A seq id byte followed by a list of PGuildBossRank entries.
    /// </summary>
    public class GuildBossRankInfoMsg_31_28
    {
        public byte seqId;
        public System.Collections.Generic.List<PCustomDataType.PGuildBossRank> rankList = new System.Collections.Generic.List<PCustomDataType.PGuildBossRank>();

        public GuildBossRankInfoMsg_31_28() {}
        public static int getCode()
        {
            return 7964;
        }
        public void read(System.IO.MemoryStream msdata)
        {
            seqId = proto_util.readUByte(msdata);
            PCustomDataType.PGuildBossRank.readLoop(msdata, rankList);
        }
    }
}
namespace Proto
{
    /// <summary>
    /// Remaining entries as a ushort, then damage and reward as uint values.
    /// </summary>
    public class GuildBossRewardMsg_31_31
    {
        public ushort restEnterTimes;
        public uint myDamge;
        public uint goldReward;

        public GuildBossRewardMsg_31_31() {}
        public static int getCode()
        {
            return 7967;
        }
        public void read(System.IO.MemoryStream msdata)
        {
            restEnterTimes = proto_util.readUShort(msdata);
            myDamge = proto_util.readUInt(msdata);
            goldReward = proto_util.readUInt(msdata);
        }
    }
}
namespace Proto
{
    /// <summary>
    /// Type, page and sum as single bytes, then a list of PGuildMember entries; sum is kept
    /// separate from the list count.
    /// </summary>
    public class GuildBoxRoleMsg_31_53
    {
        public byte type;
        public byte page;
        public byte sum;
        public System.Collections.Generic.List<PCustomDataType.PGuildMember> list = new System.Collections.Generic.List<PCustomDataType.PGuildMember>();

        public GuildBoxRoleMsg_31_53() {}
        public static int getCode()
        {
            return 7989;
        }
        /// <summary>
        /// The three header bytes must be read before the list so readLoop starts at the first
        /// member.
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {
            type = proto_util.readUByte(msdata);
            page = proto_util.readUByte(msdata);
            sum = proto_util.readUByte(msdata);
            PCustomDataType.PGuildMember.readLoop(msdata, list);
        }
    }
}
namespace Proto
{
    /// <summary>
    /// Status code followed by a uint fund value.
    /// </summary>
    public class GuildBuyFundMsg_31_60
    {
        public ushort code;
        public uint fund;

        public GuildBuyFundMsg_31_60() {}
        public static int getCode()
        {
            return 7996;
        }
        public void read(System.IO.MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            fund = proto_util.readUInt(msdata);
        }
    }
}
namespace Proto
{
    /// <summary>
    /// A byte remaining-time value followed by a uint cost.
    /// </summary>
    public class GuildCallJoinInfoMsg_31_22
    {
        public byte remainTime;
        public uint fundCost;

        public GuildCallJoinInfoMsg_31_22() {}
        public static int getCode()
        {
            return 7958;
        }
        public void read(System.IO.MemoryStream msdata)
        {
            remainTime = proto_util.readUByte(msdata);
            fundCost = proto_util.readUInt(msdata);
        }
    }
}
namespace Proto
{
    /// <summary>
    /// All three fields, including code, are read as uint, unlike the ushort code used by most
    /// messages here.
    /// </summary>
    public class GuildCallOffRentMsg_31_24
    {
        public uint code;
        public uint id;
        public uint reward;

        public GuildCallOffRentMsg_31_24() {}
        public static int getCode()
        {
            return 7960;
        }
        public void read(System.IO.MemoryStream msdata)
        {
            code = proto_util.readUInt(msdata);
            id = proto_util.readUInt(msdata);
            reward = proto_util.readUInt(msdata);
        }
    }
}
namespace Proto
{
    /// <summary>
    /// Guild id as a uint and the guild name as a string.
    /// </summary>
    public class GuildChangeInfoMsg_31_16
    {
        public uint guildId;
        public string guildName = string.Empty;

        public GuildChangeInfoMsg_31_16() {}
        public static int getCode()
        {
            return 7952;
        }
        public void read(System.IO.MemoryStream msdata)
        {
            guildId = proto_util.readUInt(msdata);
            guildName = proto_util.readString(msdata);
        }
    }
}
namespace Proto
{
    /// <summary>
    /// Holds only a status code.
    /// </summary>
    public class GuildClearApplyListMsg_31_54
    {
        public ushort code;

        public GuildClearApplyListMsg_31_54() {}
        public static int getCode()
        {
            return 7990;
        }
        public void read(System.IO.MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }
    }
}
namespace Proto
{
    /// <summary>
    /// Holds a single uint contribution value.
    /// </summary>
    public class GuildContributionMsg_31_30
    {
        public uint contribution;

        public GuildContributionMsg_31_30() {}
        public static int getCode()
        {
            return 7966;
        }
        public void read(System.IO.MemoryStream msdata)
        {
            contribution = proto_util.readUInt(msdata);
        }
    }
}
namespace Proto
{
    /// <summary>
    /// Status code followed by the uint guild id.
    /// </summary>
    public class GuildCreateMsg_31_1
    {
        public ushort code;
        public uint guildId;

        public GuildCreateMsg_31_1() {}
        public static int getCode()
        {
            return 7937;
        }
        public void read(System.IO.MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            guildId = proto_util.readUInt(msdata);
        }
    }
}
namespace Proto
{
    /// <summary>
    /// Status code, a ulong role id and a position byte.
    /// </summary>
    public class GuildDealMsg_31_3
    {
        public ushort code;
        public ulong roleId;
        public byte pos;

        public GuildDealMsg_31_3() {}
        public static int getCode()
        {
            return 7939;
        }
        public void read(System.IO.MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            roleId = proto_util.readULong(msdata);
            pos = proto_util.readUByte(msdata);
        }
    }
}
namespace Proto
{
    /// <summary>
    /// Two uint values, current and total devotion.
    /// </summary>
    public class GuildDevotionInfoMsg_31_38
    {
        public uint devotion;
        public uint totalDevotion;

        public GuildDevotionInfoMsg_31_38() {}
        public static int getCode()
        {
            return 7974;
        }
        public void read(System.IO.MemoryStream msdata)
        {
            devotion = proto_util.readUInt(msdata);
            totalDevotion = proto_util.readUInt(msdata);
        }
    }
}
namespace Proto
{
    /// <summary>
    /// Status code followed by the uint guild id.
    /// </summary>
    public class GuildDisbandMsg_31_2
    {
        public ushort code;
        public uint guildId;

        public GuildDisbandMsg_31_2() {}
        public static int getCode()
        {
            return 7938;
        }
        public void read(System.IO.MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            guildId = proto_util.readUInt(msdata);
        }
    }
}
namespace Proto
{
    /// <summary>
    /// Holds a single ushort count.
    /// </summary>
    public class GuildDungeonPrayMsg_31_65
    {
        public ushort count;

        public GuildDungeonPrayMsg_31_65() {}
        public static int getCode()
        {
            return 8001;
        }
        public void read(System.IO.MemoryStream msdata)
        {
            count = proto_util.readUShort(msdata);
        }
    }
}
namespace Proto
{
    /// <summary>
    /// Holds only a status code.
    /// </summary>
    public class GuildFeedAnimalMsg_31_64
    {
        public ushort code;

        public GuildFeedAnimalMsg_31_64() {}
        public static int getCode()
        {
            return 8000;
        }
        public void read(System.IO.MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }
    }
}
namespace Proto
{
    /// <summary>
    /// Status code, a count byte and a list of PKeyValue gift entries.
    /// </summary>
    public class GuildGetGiftMsg_31_46
    {
        public ushort code;
        public byte count;
        public System.Collections.Generic.List<PCustomDataType.PKeyValue> gift = new System.Collections.Generic.List<PCustomDataType.PKeyValue>();

        public GuildGetGiftMsg_31_46() {}
        public static int getCode()
        {
            return 7982;
        }
        public void read(System.IO.MemoryStream msdata)
        {
            // The count byte is a separate field read before the list; read does not compare it
            // with the list length.
            code = proto_util.readUShort(msdata);
            count = proto_util.readUByte(msdata);
            PCustomDataType.PKeyValue.readLoop(msdata, gift);
        }
    }
}
namespace Proto
{
    /// <summary>
    /// Holds only a status code, read as a uint rather than a ushort.
    /// </summary>
    public class GuildGetWorshipRewardMsg_31_22
    {
        public uint code;

        public GuildGetWorshipRewardMsg_31_22() {}
        public static int getCode()
        {
            return 7958;
        }
        public void read(System.IO.MemoryStream msdata)
        {
            code = proto_util.readUInt(msdata);
        }
    }
}
namespace Proto
{
    /// <summary>
    /// A bool followed by two count bytes.
    /// </summary>
    public class GuildGiftInfoMsg_31_45
    {
        public bool canGet;
        public byte count;
        public byte countMax;

        public GuildGiftInfoMsg_31_45() {}
        public static int getCode()
        {
            return 7981;
        }
        public void read(System.IO.MemoryStream msdata)
        {
            // readBool is used here, so canGet is exposed as a bool rather than a raw byte.
            canGet = proto_util.readBool(msdata);
            count = proto_util.readUByte(msdata);
            countMax = proto_util.readUByte(msdata);
        }
    }
}
namespace Proto
{
    /// <summary>
    /// Role id, a bool result and a status code, with the code read last rather than first.
    /// </summary>
    public class GuildHandleApproveMsg_31_13
    {
        public ulong roleId;
        public bool result;
        public ushort code;

        public GuildHandleApproveMsg_31_13() {}
        public static int getCode()
        {
            return 7949;
        }
        /// <summary>
        /// The ushort code is read after the bool, so moving it to the front as in other messages
        /// would misread all three fields.
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {
            roleId = proto_util.readULong(msdata);
            result = proto_util.readBool(msdata);
            code = proto_util.readUShort(msdata);
        }
    }
}
namespace Proto
{
    /// <summary>
    /// Status code followed by two uint skill ids.
    /// </summary>
    public class GuildLearnSkillMsg_31_37
    {
        public ushort code;
        public uint skillId;
        public uint nextId;

        public GuildLearnSkillMsg_31_37() {}
        public static int getCode()
        {
            return 7973;
        }
        public void read(System.IO.MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            skillId = proto_util.readUInt(msdata);
            nextId = proto_util.readUInt(msdata);
        }
    }
}
namespace Proto
{
    /// <summary>
    /// Carries only a list of PGuildLog entries.
    /// </summary>
    public class GuildLogMsg_31_14
    {
        public System.Collections.Generic.List<PCustomDataType.PGuildLog> list = new System.Collections.Generic.List<PCustomDataType.PGuildLog>();

        public GuildLogMsg_31_14() {}
        public static int getCode()
        {
            return 7950;
        }
        public void read(System.IO.MemoryStream msdata)
        {
            PCustomDataType.PGuildLog.readLoop(msdata, list);
        }
    }
}
namespace Proto
{
    /// <summary>
    /// Page byte and ushort total before the same PGuildLog list that GuildLogMsg_31_14 carries
    /// alone.
    /// </summary>
    public class GuildLogMsg_31_15
    {
        public byte page;
        public ushort sum;
        public System.Collections.Generic.List<PCustomDataType.PGuildLog> list = new System.Collections.Generic.List<PCustomDataType.PGuildLog>();

        public GuildLogMsg_31_15() {}
        public static int getCode()
        {
            return 7951;
        }
        /// <summary>
        /// page is a byte but sum is a ushort, so the list starts after both are read in this
        /// order.
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {
            page = proto_util.readUByte(msdata);
            sum = proto_util.readUShort(msdata);
            PCustomDataType.PGuildLog.readLoop(msdata, list);
        }
    }
}
namespace Proto
{
    /// <summary>
    /// Status code followed by the new level as a single byte.
    /// </summary>
    public class GuildLvlUpMsg_31_49
    {
        public ushort code;
        public byte newLvl;

        public GuildLvlUpMsg_31_49() {}
        public static int getCode()
        {
            return 7985;
        }
        public void read(System.IO.MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            newLvl = proto_util.readUByte(msdata);
        }
    }
}
