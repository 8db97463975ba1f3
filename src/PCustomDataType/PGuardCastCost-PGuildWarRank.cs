/*
 * Data classes for guild messages, each turning its public fields into and out of a MemoryStream
 * through the Proto.proto_util read and write helpers. In every class, read and write walk the
 * same fixed field order, and the stream position is the only state they share, so each call picks
 * up exactly where the previous one stopped. readLoop and writeLoop frame a list as a signed
 * 16-bit count followed by that many records. DeepCopy writes an instance to a fresh stream and
 * reads it back into a new one, while ShallowCopy relies on MemberwiseClone.
 */
namespace PCustomDataType
{
    using System.IO;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Proto;

    /// <summary>
    /// 帮派守卫强化消耗
    /// </summary>
    [Serializable]
    public class PGuardCastCost
    {
        /// <summary>
        /// 类型
        /// </summary>
        public byte type;
        /// <summary>
        /// 物品ID
        /// </summary>
        public uint goodsId;
        /// <summary>
        /// 数量
        /// </summary>
        public uint num;
        /// <summary>
        /// 最小等级
        /// </summary>
        public ushort min;
        /// <summary>
        /// 最大等级
        /// </summary>
        public ushort max;

        /// <summary>
        /// Leaves every numeric field at zero until read or direct assignment fills it; readLoop
        /// and DeepCopy create instances with this constructor and then call read on them.
        /// </summary>
        public PGuardCastCost()
        {
        }

        /// <summary>
        /// Consumes five values from the current stream position, in the order type, goodsId, num,
        /// min, max, and leaves the position just past max so the next record can follow. Nothing
        /// on the wire marks field boundaries, so this order must match write exactly: swapping two
        /// lines here alone would shift every later value onto the wrong field.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            this.type = Proto.proto_util.readUByte(msdata);
            this.goodsId = Proto.proto_util.readUInt(msdata);
            this.num = Proto.proto_util.readUInt(msdata);
            this.min = Proto.proto_util.readUShort(msdata);
            this.max = Proto.proto_util.readUShort(msdata);
        }

         /// <summary>
         /// Appends the same five fields at the stream's current position, in the same order read
         /// expects, each through the helper that matches the field's type.
         /// </summary>
         public void write(MemoryStream msdata)
        {
            Proto.proto_util.writeUByte(msdata, this.type);
            Proto.proto_util.writeUInt(msdata, this.goodsId);
            Proto.proto_util.writeUInt(msdata, this.num);
            Proto.proto_util.writeUShort(msdata, this.min);
            Proto.proto_util.writeUShort(msdata, this.max);
        }

        /// <summary>
        /// Reads a signed 16-bit count, then that many records, and adds each to p in stream order
        /// without clearing p first, so existing items stay in front. Example: a count of 3
        /// followed by three records appends three new objects; a count of zero or less skips the
        /// loop and leaves p unchanged.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PGuardCastCost> p)
        {
            int num = Proto.proto_util.readShort(msdata);
            for (int i = 0; i < num; i++)
            {
                PGuardCastCost el = new PGuardCastCost();
                el.read(msdata);
                p.Add(el);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PGuardCastCost> p)
        {
            // The count goes out through a cast to short ahead of the elements, which is the
            // framing readLoop reads back. p must be non-null because both Count and the foreach
            // dereference it.
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (PGuardCastCost el in p)
            {
                el.write(msdata);
            }
        }

        /// <summary>
        /// All five fields are value types, so the memberwise copy is already fully independent of
        /// the original.
        /// </summary>
        public PGuardCastCost ShallowCopy()
        {
            return (PGuardCastCost)this.MemberwiseClone();
        }

        /// <summary>
        /// Builds the copy by serializing: write fills a new stream, the position goes back to 0,
        /// and read fills a fresh instance. A field added to the class but left out of write or
        /// read would come back at its default in the copy.
        /// </summary>
        public PGuardCastCost DeepCopy()
        {
            MemoryStream ms = new MemoryStream();
            this.write(ms);
            // Without this rewind, read would start at the end of what write just produced and
            // have nothing to consume.
            ms.Position = 0;
            PGuardCastCost p = new PGuardCastCost();
            p.read(ms);
            return p;
        }

    }
    /// <summary>
    /// Holds one byte, pos, and two uint lists. Because the lists are reference types, ShallowCopy
    /// and DeepCopy give different results for this class, unlike its single-valued neighbours.
    /// </summary>
    [Serializable]
    public class PGuardRefine
    {
        /// <summary>
        /// 防御
        /// </summary>
        public byte pos;
        /// <summary>
        /// 属性ID
        /// </summary>
        public List<uint> attrIds = new List<uint>();
        /// <summary>
        /// 固定值
        /// </summary>
        public List<uint> castAddList = new List<uint>();

        /// <summary>
        /// The field initializers have already created both lists by the time this body runs, so
        /// read can hand them straight to readLoopUInt without a null check.
        /// </summary>
        public PGuardRefine()
        {
        }

        /// <summary>
        /// Reads pos, then attrIds, then castAddList. Each list carries its own framing through
        /// readLoopUInt, so the second list begins wherever the first one ends; reading them in the
        /// other order would mix their contents.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            this.pos = Proto.proto_util.readUByte(msdata);
            Proto.proto_util.readLoopUInt(msdata, this.attrIds);
            Proto.proto_util.readLoopUInt(msdata, this.castAddList);
        }

         /// <summary>
         /// Writes pos and then the two lists through writeLoopUInt, in the order read consumes
         /// them. Both lists must be non-null when this runs.
         /// </summary>
         public void write(MemoryStream msdata)
        {
            Proto.proto_util.writeUByte(msdata, this.pos);
            Proto.proto_util.writeLoopUInt(msdata, this.attrIds);
            Proto.proto_util.writeLoopUInt(msdata, this.castAddList);
        }

        /// <summary>
        /// Same count-then-records framing as the other readLoop methods. Each record read here
        /// contains its own two inner lists, so one record can span far more of the stream than its
        /// single byte field suggests.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PGuardRefine> p)
        {
            int num = Proto.proto_util.readShort(msdata);
            for (int i = 0; i < num; i++)
            {
                PGuardRefine el = new PGuardRefine();
                el.read(msdata);
                p.Add(el);
            }
        }

        /// <summary>
        /// Every element writes its own nested lists in turn, and the count in front covers only
        /// the outer records, not the inner list lengths.
        /// </summary>
        public static void writeLoop(MemoryStream msdata, List<PGuardRefine> p)
        {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (PGuardRefine el in p)
            {
                el.write(msdata);
            }
        }

        /// <summary>
        /// MemberwiseClone copies the list references, not the lists themselves, so the clone and
        /// the original share attrIds and castAddList: adding to one instance's list shows up in
        /// the other, while changing pos on one does not affect the other.
        /// </summary>
        public PGuardRefine ShallowCopy()
        {
            return (PGuardRefine)this.MemberwiseClone();
        }

        /// <summary>
        /// Unlike ShallowCopy, the instance created here starts with its own new lists from the
        /// field initializers, and read fills those. The copy ends up holding equal values in
        /// separate lists that can be changed without touching the original.
        /// </summary>
        public PGuardRefine DeepCopy()
        {
            MemoryStream ms = new MemoryStream();
            this.write(ms);
            ms.Position = 0;
            PGuardRefine p = new PGuardRefine();
            p.read(ms);
            return p;
        }

    }
    /// <summary>
    /// 帮派申请成员
    /// </summary>
    [Serializable]
    public class PGuildApplyMember
    {
        /// <summary>
        /// 角色id
        /// </summary>
        public ulong id;
        /// <summary>
        /// 等级
        /// </summary>
        public ushort lvl;
        /// <summary>
        /// 性别(1男 2女)
        /// </summary>
        public byte sex;
        /// <summary>
        /// 职业(1龙骑 2狂狮 3傲雪 4隐杀 5圣愈 6天音 7天舞 8仙尊)
        /// </summary>
        public byte job;
        /// <summary>
        /// VIP
        /// </summary>
        public byte vip;
        /// <summary>
        /// 申请时间
        /// </summary>
        public uint time;
        /// <summary>
        /// 玩家名字
        /// </summary>
        public string name = string.Empty;

        /// <summary>
        /// The name field starts as an empty string rather than null, so write can run on a freshly
        /// built instance without read having filled it first.
        /// </summary>
        public PGuildApplyMember()
        {
        }

        /// <summary>
        /// The wire order differs from the declaration order: name comes straight after id,
        /// followed by lvl, sex, job, vip and time. Reordering the field declarations has no effect
        /// on the format; only the order of these calls and of the calls in write does.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            this.id = Proto.proto_util.readULong(msdata);
            this.name = Proto.proto_util.readString(msdata);
            this.lvl = Proto.proto_util.readUShort(msdata);
            this.sex = Proto.proto_util.readUByte(msdata);
            this.job = Proto.proto_util.readUByte(msdata);
            this.vip = Proto.proto_util.readUByte(msdata);
            this.time = Proto.proto_util.readUInt(msdata);
        }

         /// <summary>
         /// Mirrors read call for call. The declared field order is not the order used on the wire.
         /// </summary>
         public void write(MemoryStream msdata)
        {
            Proto.proto_util.writeULong(msdata, this.id);
            Proto.proto_util.writeString(msdata, this.name);
            Proto.proto_util.writeUShort(msdata, this.lvl);
            Proto.proto_util.writeUByte(msdata, this.sex);
            Proto.proto_util.writeUByte(msdata, this.job);
            Proto.proto_util.writeUByte(msdata, this.vip);
            Proto.proto_util.writeUInt(msdata, this.time);
        }

        /// <summary>
        /// Reads a 16-bit count, then appends that many applicant records to p after any it already
        /// holds.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PGuildApplyMember> p)
        {
            int num = Proto.proto_util.readShort(msdata);
            for (int i = 0; i < num; i++)
            {
                PGuildApplyMember el = new PGuildApplyMember();
                el.read(msdata);
                p.Add(el);
            }
        }

        /// <summary>
        /// The element count is cast to short before it is written, which is the width readLoop
        /// reads back.
        /// </summary>
        public static void writeLoop(MemoryStream msdata, List<PGuildApplyMember> p)
        {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (PGuildApplyMember el in p)
            {
                el.write(msdata);
            }
        }

        /// <summary>
        /// The only reference-type field is the string name, and strings are immutable, so sharing
        /// it between the clone and the original cannot carry a change from one to the other.
        /// </summary>
        public PGuildApplyMember ShallowCopy()
        {
            return (PGuildApplyMember)this.MemberwiseClone();
        }

        /// <summary>
        /// Each string is written and then read back, so the copy gets string objects produced by
        /// read rather than the original's references.
        /// </summary>
        public PGuildApplyMember DeepCopy()
        {
            MemoryStream ms = new MemoryStream();
            this.write(ms);
            ms.Position = 0;
            PGuildApplyMember p = new PGuildApplyMember();
            p.read(ms);
            return p;
        }

    }
    /// <summary>
    /// 帮派基本信息
    /// </summary>
    [Serializable]
    public class PGuildBase
    {
        /// <summary>
        /// 帮派id
        /// </summary>
        public uint id;
        /// <summary>
        /// 会长id
        /// </summary>
        public ulong ownerId;
        /// <summary>
        /// 人数
        /// </summary>
        public byte memberNum;
        /// <summary>
        /// 是否已经申请(0否1是)
        /// </summary>
        public bool isApply;
        /// <summary>
        /// 帮派等级
        /// </summary>
        public ushort lvl;
        /// <summary>
        /// 帮派名字
        /// </summary>
        public string name = string.Empty;
        /// <summary>
        /// 帮派公告
        /// </summary>
        public string notice = string.Empty;
        /// <summary>
        /// 会长名字
        /// </summary>
        public string ownerName = string.Empty;

        public PGuildBase()
        {
        }

        /// <summary>
        /// After id and ownerId come all three strings (name, notice, ownerName) as a block, and
        /// only then memberNum, isApply and lvl. A reader that stops partway through the strings
        /// would misread every numeric field after them.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            this.id = Proto.proto_util.readUInt(msdata);
            this.ownerId = Proto.proto_util.readULong(msdata);
            this.name = Proto.proto_util.readString(msdata);
            this.notice = Proto.proto_util.readString(msdata);
            this.ownerName = Proto.proto_util.readString(msdata);
            this.memberNum = Proto.proto_util.readUByte(msdata);
            // The field's documentation describes it as 0/1, but it travels through readBool and
            // writeBool, so code should test it as true or false rather than compare it with a
            // number.
            this.isApply = Proto.proto_util.readBool(msdata);
            this.lvl = Proto.proto_util.readUShort(msdata);
        }

         /// <summary>
         /// Writes the fields in the same grouping as read: the two identifiers, then the three
         /// strings, then memberNum, isApply and lvl.
         /// </summary>
         public void write(MemoryStream msdata)
        {
            Proto.proto_util.writeUInt(msdata, this.id);
            Proto.proto_util.writeULong(msdata, this.ownerId);
            Proto.proto_util.writeString(msdata, this.name);
            Proto.proto_util.writeString(msdata, this.notice);
            Proto.proto_util.writeString(msdata, this.ownerName);
            Proto.proto_util.writeUByte(msdata, this.memberNum);
            Proto.proto_util.writeBool(msdata, this.isApply);
            Proto.proto_util.writeUShort(msdata, this.lvl);
        }

        /// <summary>
        /// Adds one PGuildBase per counted record to p; a count of zero or less leaves p as it was.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PGuildBase> p)
        {
            int num = Proto.proto_util.readShort(msdata);
            for (int i = 0; i < num; i++)
            {
                PGuildBase el = new PGuildBase();
                el.read(msdata);
                p.Add(el);
            }
        }

        /// <summary>
        /// Writes the count as a short, then each guild in list order, so readLoop rebuilds the
        /// list in the same order.
        /// </summary>
        public static void writeLoop(MemoryStream msdata, List<PGuildBase> p)
        {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (PGuildBase el in p)
            {
                el.write(msdata);
            }
        }

        /// <summary>
        /// Every field is either a value type or an immutable string, so this clone behaves like an
        /// independent copy.
        /// </summary>
        public PGuildBase ShallowCopy()
        {
            return (PGuildBase)this.MemberwiseClone();
        }

        /// <summary>
        /// Serializes into a new stream, rewinds it to 0, and reads the bytes back into a fresh
        /// instance, producing a copy that is equal field by field.
        /// </summary>
        public PGuildBase DeepCopy()
        {
            MemoryStream ms = new MemoryStream();
            this.write(ms);
            ms.Position = 0;
            PGuildBase p = new PGuildBase();
            p.read(ms);
            return p;
        }

    }
    /// <summary>
    /// 帮派战boss简易信息
    /// </summary>
    [Serializable]
    public class PGuildBossRank
    {
        /// <summary>
        /// 排名
        /// </summary>
        public ushort rank;
        /// <summary>
        /// 玩家id
        /// </summary>
        public ulong roleId;
        /// <summary>
        /// 等级
        /// </summary>
        public ushort level;
        /// <summary>
        /// 职业
        /// </summary>
        public byte job;
        /// <summary>
        /// vip
        /// </summary>
        public byte vip;
        /// <summary>
        /// 名字
        /// </summary>
        public string name = string.Empty;
        /// <summary>
        /// 伤害输出
        /// </summary>
        public uint damage;

        public PGuildBossRank()
        {
        }

        /// <summary>
        /// For this class the wire order follows the declaration order exactly: rank, roleId,
        /// level, job, vip, name, damage.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            this.rank = Proto.proto_util.readUShort(msdata);
            this.roleId = Proto.proto_util.readULong(msdata);
            this.level = Proto.proto_util.readUShort(msdata);
            this.job = Proto.proto_util.readUByte(msdata);
            this.vip = Proto.proto_util.readUByte(msdata);
            this.name = Proto.proto_util.readString(msdata);
            this.damage = Proto.proto_util.readUInt(msdata);
        }

         /// <summary>
         /// Emits the seven fields in the sequence read consumes; a change to one method's order
         /// has to be made in the other as well.
         /// </summary>
         public void write(MemoryStream msdata)
        {
            Proto.proto_util.writeUShort(msdata, this.rank);
            Proto.proto_util.writeULong(msdata, this.roleId);
            Proto.proto_util.writeUShort(msdata, this.level);
            Proto.proto_util.writeUByte(msdata, this.job);
            Proto.proto_util.writeUByte(msdata, this.vip);
            Proto.proto_util.writeString(msdata, this.name);
            Proto.proto_util.writeUInt(msdata, this.damage);
        }

        /// <summary>
        /// Records are appended in stream order, so if the sender writes them sorted by rank, p
        /// keeps that order; this method does not sort them itself.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PGuildBossRank> p)
        {
            int num = Proto.proto_util.readShort(msdata);
            for (int i = 0; i < num; i++)
            {
                PGuildBossRank el = new PGuildBossRank();
                el.read(msdata);
                p.Add(el);
            }
        }

        /// <summary>
        /// Prefixes the records with a 16-bit signed count taken from p.Count, followed by each
        /// entry's write.
        /// </summary>
        public static void writeLoop(MemoryStream msdata, List<PGuildBossRank> p)
        {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (PGuildBossRank el in p)
            {
                el.write(msdata);
            }
        }

        /// <summary>
        /// A field-by-field copy; the name string is shared, which is harmless because strings
        /// cannot be modified in place.
        /// </summary>
        public PGuildBossRank ShallowCopy()
        {
            return (PGuildBossRank)this.MemberwiseClone();
        }

        /// <summary>
        /// Uses the same write, rewind, read round trip as the other DeepCopy methods, so it copies
        /// exactly the seven fields that write emits.
        /// </summary>
        public PGuildBossRank DeepCopy()
        {
            MemoryStream ms = new MemoryStream();
            this.write(ms);
            ms.Position = 0;
            PGuildBossRank p = new PGuildBossRank();
            p.read(ms);
            return p;
        }

    }
    /// <summary>
    /// 帮派拍卖物品信息
    /// </summary>
    [Serializable]
    public class PGuildItem
    {
        /// <summary>
        /// 记录唯一ID
        /// </summary>
        public uint id;
        /// <summary>
        /// 物品ID
        /// </summary>
        public uint goodsId;
        /// <summary>
        /// 拍卖数量
        /// </summary>
        public byte auctionNum;
        /// <summary>
        /// 拍卖一个物品最低贡献价格
        /// </summary>
        public uint auctionPrice;

        public PGuildItem()
        {
        }

        /// <summary>
        /// Reads id, goodsId, auctionNum, auctionPrice, the same order in which the fields are
        /// declared. auctionNum is a single byte, so it holds 0 to 255.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            this.id = Proto.proto_util.readUInt(msdata);
            this.goodsId = Proto.proto_util.readUInt(msdata);
            this.auctionNum = Proto.proto_util.readUByte(msdata);
            this.auctionPrice = Proto.proto_util.readUInt(msdata);
        }

         /// <summary>
         /// Writes the four fields in read's order; a larger auctionNum has to be stored into the
         /// byte field before this call, since the field itself cannot hold more.
         /// </summary>
         public void write(MemoryStream msdata)
        {
            Proto.proto_util.writeUInt(msdata, this.id);
            Proto.proto_util.writeUInt(msdata, this.goodsId);
            Proto.proto_util.writeUByte(msdata, this.auctionNum);
            Proto.proto_util.writeUInt(msdata, this.auctionPrice);
        }

        /// <summary>
        /// Reads the count, then that many auction records, and appends them to p.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PGuildItem> p)
        {
            int num = Proto.proto_util.readShort(msdata);
            for (int i = 0; i < num; i++)
            {
                PGuildItem el = new PGuildItem();
                el.read(msdata);
                p.Add(el);
            }
        }

        /// <summary>
        /// Writes the 16-bit count followed by every record in p's current order.
        /// </summary>
        public static void writeLoop(MemoryStream msdata, List<PGuildItem> p)
        {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (PGuildItem el in p)
            {
                el.write(msdata);
            }
        }

        /// <summary>
        /// All four fields are value types, so the clone is independent of the original.
        /// </summary>
        public PGuildItem ShallowCopy()
        {
            return (PGuildItem)this.MemberwiseClone();
        }

        /// <summary>
        /// Round-trips the four fields through a temporary stream, which is rewound before read.
        /// </summary>
        public PGuildItem DeepCopy()
        {
            MemoryStream ms = new MemoryStream();
            this.write(ms);
            ms.Position = 0;
            PGuildItem p = new PGuildItem();
            p.read(ms);
            return p;
        }

    }
    /// <summary>
    /// 帮派战记录
    /// </summary>
    [Serializable]
    public class PGuildLog
    {
        /// <summary>
        /// 类型
        /// </summary>
        public byte type;
        /// <summary>
        /// 时间
        /// </summary>
        public uint time;
        /// <summary>
        /// 参数1
        /// </summary>
        public uint param1;
        /// <summary>
        /// 参数2
        /// </summary>
        public uint param2;
        /// <summary>
        /// 名字1
        /// </summary>
        public string name1 = string.Empty;
        /// <summary>
        /// 名字2
        /// </summary>
        public string name2 = string.Empty;

        public PGuildLog()
        {
        }

        /// <summary>
        /// On the wire both names come before the two numeric parameters, even though the fields
        /// are declared the other way round: type, time, name1, name2, param1, param2.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            this.type = Proto.proto_util.readUByte(msdata);
            this.time = Proto.proto_util.readUInt(msdata);
            this.name1 = Proto.proto_util.readString(msdata);
            this.name2 = Proto.proto_util.readString(msdata);
            this.param1 = Proto.proto_util.readUInt(msdata);
            this.param2 = Proto.proto_util.readUInt(msdata);
        }

         /// <summary>
         /// Writes the six fields in the same mixed order as read. Keeping the two methods aligned
         /// matters more here, because the declaration order gives no hint of the wire layout.
         /// </summary>
         public void write(MemoryStream msdata)
        {
            Proto.proto_util.writeUByte(msdata, this.type);
            Proto.proto_util.writeUInt(msdata, this.time);
            Proto.proto_util.writeString(msdata, this.name1);
            Proto.proto_util.writeString(msdata, this.name2);
            Proto.proto_util.writeUInt(msdata, this.param1);
            Proto.proto_util.writeUInt(msdata, this.param2);
        }

        /// <summary>
        /// Appends each log record to p in the order it appears in the stream, after any entries p
        /// already holds.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PGuildLog> p)
        {
            int num = Proto.proto_util.readShort(msdata);
            for (int i = 0; i < num; i++)
            {
                PGuildLog el = new PGuildLog();
                el.read(msdata);
                p.Add(el);
            }
        }

        /// <summary>
        /// Writes the count as a short, then each record through write.
        /// </summary>
        public static void writeLoop(MemoryStream msdata, List<PGuildLog> p)
        {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (PGuildLog el in p)
            {
                el.write(msdata);
            }
        }

        /// <summary>
        /// Copies the numbers by value and shares the two immutable name strings.
        /// </summary>
        public PGuildLog ShallowCopy()
        {
            return (PGuildLog)this.MemberwiseClone();
        }

        /// <summary>
        /// Builds an equal but separate log entry by writing it out and reading it back from the
        /// start of the stream.
        /// </summary>
        public PGuildLog DeepCopy()
        {
            MemoryStream ms = new MemoryStream();
            this.write(ms);
            ms.Position = 0;
            PGuildLog p = new PGuildLog();
            p.read(ms);
            return p;
        }

    }
    /// <summary>
    /// 帮派成员信息
    /// </summary>
    [Serializable]
    public class PGuildMember
    {
        /// <summary>
        /// 角色id
        /// </summary>
        public ulong id;
        /// <summary>
        /// 名字
        /// </summary>
        public string name = string.Empty;
        /// <summary>
        /// 等级
        /// </summary>
        public ushort lvl;
        /// <summary>
        /// 职业(1龙骑 2狂狮 3傲雪 4隐杀 5圣愈 6天音 7天舞 8仙尊)
        /// </summary>
        public byte job;
        /// <summary>
        /// vip等级
        /// </summary>
        public byte vip;
        /// <summary>
        /// 职位(1为会长 2为副会长 3届副帮主 4 长老 5 精英 6帮众7成员)
        /// </summary>
        public byte position;
        /// <summary>
        /// 当前剩余活跃度
        /// </summary>
        public uint devotion;
        /// <summary>
        /// 总共活跃度
        /// </summary>
        public uint totalDevotion;
        /// <summary>
        /// 离线时间
        /// </summary>
        public uint lastLogoutTime;
        /// <summary>
        /// 丝绸之路(1已帮助)
        /// </summary>
        public byte silkRoadsForHelp;

        public PGuildMember()
        {
        }

        /// <summary>
        /// Reads ten fields in declaration order, from id through silkRoadsForHelp. The string name
        /// sits second, so every field after it depends on readString consuming exactly the length
        /// that writeString produced.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            this.id = Proto.proto_util.readULong(msdata);
            this.name = Proto.proto_util.readString(msdata);
            this.lvl = Proto.proto_util.readUShort(msdata);
            this.job = Proto.proto_util.readUByte(msdata);
            this.vip = Proto.proto_util.readUByte(msdata);
            this.position = Proto.proto_util.readUByte(msdata);
            this.devotion = Proto.proto_util.readUInt(msdata);
            this.totalDevotion = Proto.proto_util.readUInt(msdata);
            this.lastLogoutTime = Proto.proto_util.readUInt(msdata);
            this.silkRoadsForHelp = Proto.proto_util.readUByte(msdata);
        }

         /// <summary>
         /// Writes the ten fields in read's order. The field documentation describes devotion and
         /// totalDevotion separately, and nothing here ties one value to the other.
         /// </summary>
         public void write(MemoryStream msdata)
        {
            Proto.proto_util.writeULong(msdata, this.id);
            Proto.proto_util.writeString(msdata, this.name);
            Proto.proto_util.writeUShort(msdata, this.lvl);
            Proto.proto_util.writeUByte(msdata, this.job);
            Proto.proto_util.writeUByte(msdata, this.vip);
            Proto.proto_util.writeUByte(msdata, this.position);
            Proto.proto_util.writeUInt(msdata, this.devotion);
            Proto.proto_util.writeUInt(msdata, this.totalDevotion);
            Proto.proto_util.writeUInt(msdata, this.lastLogoutTime);
            Proto.proto_util.writeUByte(msdata, this.silkRoadsForHelp);
        }

        /// <summary>
        /// Reads a signed 16-bit count and appends that many member records to p.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PGuildMember> p)
        {
            int num = Proto.proto_util.readShort(msdata);
            for (int i = 0; i < num; i++)
            {
                PGuildMember el = new PGuildMember();
                el.read(msdata);
                p.Add(el);
            }
        }

        /// <summary>
        /// Writes the count from p.Count, cast to short, and then each member.
        /// </summary>
        public static void writeLoop(MemoryStream msdata, List<PGuildMember> p)
        {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (PGuildMember el in p)
            {
                el.write(msdata);
            }
        }

        /// <summary>
        /// A memberwise clone; name is shared but immutable, and the rest are value types.
        /// </summary>
        public PGuildMember ShallowCopy()
        {
            return (PGuildMember)this.MemberwiseClone();
        }

        /// <summary>
        /// Uses the serialize and deserialize round trip, so the copy carries exactly the ten
        /// fields that write emits.
        /// </summary>
        public PGuildMember DeepCopy()
        {
            MemoryStream ms = new MemoryStream();
            this.write(ms);
            ms.Position = 0;
            PGuildMember p = new PGuildMember();
            p.read(ms);
            return p;
        }

    }
    /// <summary>
    /// 帮派其他信息
    /// </summary>
    [Serializable]
    public class PGuildOtherInfo
    {
        /// <summary>
        /// 资金
        /// </summary>
        public uint fund;
        /// <summary>
        /// 健康度
        /// </summary>
        public uint health;
        /// <summary>
        /// 活跃度
        /// </summary>
        public uint activeValue;
        /// <summary>
        /// 副会长人数
        /// </summary>
        public byte secondChairmanNum;
        /// <summary>
        /// 精英人数
        /// </summary>
        public byte eliteNum;
        /// <summary>
        /// 帮众人数
        /// </summary>
        public byte studentNum;
        /// <summary>
        /// 在线人数
        /// </summary>
        public byte onlineNum;
        /// <summary>
        /// 等级限制
        /// </summary>
        public byte lvlLimit;
        /// <summary>
        /// 自动接受帮众(0否1是)
        /// </summary>
        public byte autoAcceptStudent;
        /// <summary>
        /// 创帮人名字
        /// </summary>
        public string creatorName = string.Empty;

        public PGuildOtherInfo()
        {
        }

        /// <summary>
        /// Reads the three uint counters, then six single-byte values, and finally the creatorName
        /// string, which is the last field on the wire.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            this.fund = Proto.proto_util.readUInt(msdata);
            this.health = Proto.proto_util.readUInt(msdata);
            this.activeValue = Proto.proto_util.readUInt(msdata);
            this.secondChairmanNum = Proto.proto_util.readUByte(msdata);
            this.eliteNum = Proto.proto_util.readUByte(msdata);
            this.studentNum = Proto.proto_util.readUByte(msdata);
            this.onlineNum = Proto.proto_util.readUByte(msdata);
            this.lvlLimit = Proto.proto_util.readUByte(msdata);
            this.autoAcceptStudent = Proto.proto_util.readUByte(msdata);
            this.creatorName = Proto.proto_util.readString(msdata);
        }

         /// <summary>
         /// Writes the fields in read's order, with creatorName last; the byte-sized counts hold 0
         /// to 255 each.
         /// </summary>
         public void write(MemoryStream msdata)
        {
            Proto.proto_util.writeUInt(msdata, this.fund);
            Proto.proto_util.writeUInt(msdata, this.health);
            Proto.proto_util.writeUInt(msdata, this.activeValue);
            Proto.proto_util.writeUByte(msdata, this.secondChairmanNum);
            Proto.proto_util.writeUByte(msdata, this.eliteNum);
            Proto.proto_util.writeUByte(msdata, this.studentNum);
            Proto.proto_util.writeUByte(msdata, this.onlineNum);
            Proto.proto_util.writeUByte(msdata, this.lvlLimit);
            Proto.proto_util.writeUByte(msdata, this.autoAcceptStudent);
            Proto.proto_util.writeString(msdata, this.creatorName);
        }

        /// <summary>
        /// Reads the count, then that many records, and appends them to p.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PGuildOtherInfo> p)
        {
            int num = Proto.proto_util.readShort(msdata);
            for (int i = 0; i < num; i++)
            {
                PGuildOtherInfo el = new PGuildOtherInfo();
                el.read(msdata);
                p.Add(el);
            }
        }

        /// <summary>
        /// The count goes out before the elements so readLoop knows how many records follow.
        /// </summary>
        public static void writeLoop(MemoryStream msdata, List<PGuildOtherInfo> p)
        {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (PGuildOtherInfo el in p)
            {
                el.write(msdata);
            }
        }

        /// <summary>
        /// Independent apart from the shared immutable creatorName string.
        /// </summary>
        public PGuildOtherInfo ShallowCopy()
        {
            return (PGuildOtherInfo)this.MemberwiseClone();
        }

        /// <summary>
        /// Writes to a new stream, rewinds it to 0 and reads into a fresh instance, giving a
        /// field-for-field copy.
        /// </summary>
        public PGuildOtherInfo DeepCopy()
        {
            MemoryStream ms = new MemoryStream();
            this.write(ms);
            ms.Position = 0;
            PGuildOtherInfo p = new PGuildOtherInfo();
            p.read(ms);
            return p;
        }

    }
    /// <summary>
    /// 帮派禁地角色排名
    /// </summary>
    [Serializable]
    public class PGuildRiftRank
    {
        /// <summary>
        /// 排名
        /// </summary>
        public ushort rank;
        /// <summary>
        /// 角色名字
        /// </summary>
        public string name = string.Empty;
        /// <summary>
        /// 积分
        /// </summary>
        public uint score;

        public PGuildRiftRank()
        {
        }

        /// <summary>
        /// Reads rank, then name, then score, the same order in which they are declared.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            this.rank = Proto.proto_util.readUShort(msdata);
            this.name = Proto.proto_util.readString(msdata);
            this.score = Proto.proto_util.readUInt(msdata);
        }

         /// <summary>
         /// Writes rank, name and score in the order read expects.
         /// </summary>
         public void write(MemoryStream msdata)
        {
            Proto.proto_util.writeUShort(msdata, this.rank);
            Proto.proto_util.writeString(msdata, this.name);
            Proto.proto_util.writeUInt(msdata, this.score);
        }

        /// <summary>
        /// Appends each ranking entry to p in stream order after any existing entries.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PGuildRiftRank> p)
        {
            int num = Proto.proto_util.readShort(msdata);
            for (int i = 0; i < num; i++)
            {
                PGuildRiftRank el = new PGuildRiftRank();
                el.read(msdata);
                p.Add(el);
            }
        }

        /// <summary>
        /// Writes the 16-bit count followed by every entry.
        /// </summary>
        public static void writeLoop(MemoryStream msdata, List<PGuildRiftRank> p)
        {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (PGuildRiftRank el in p)
            {
                el.write(msdata);
            }
        }

        /// <summary>
        /// A memberwise copy; only the immutable name string is shared.
        /// </summary>
        public PGuildRiftRank ShallowCopy()
        {
            return (PGuildRiftRank)this.MemberwiseClone();
        }

        /// <summary>
        /// Round-trips the three fields through a rewound temporary stream.
        /// </summary>
        public PGuildRiftRank DeepCopy()
        {
            MemoryStream ms = new MemoryStream();
            this.write(ms);
            ms.Position = 0;
            PGuildRiftRank p = new PGuildRiftRank();
            p.read(ms);
            return p;
        }

    }
    /// <summary>
    /// 帮派禁地驻守坐标
    /// </summary>
    [Serializable]
    public class PGuildSlayElem
    {
        /// <summary>
        /// 坐标x
        /// </summary>
        public byte x;
        /// <summary>
        /// 坐标y
        /// </summary>
        public byte y;
        /// <summary>
        /// 0找不到 1墙壁 2朋友 3敌人 4土地
        /// </summary>
        public byte type;

        public PGuildSlayElem()
        {
        }

        /// <summary>
        /// Reads three single-byte values in the order x, y, type, so each coordinate is limited to
        /// 0 to 255.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            this.x = Proto.proto_util.readUByte(msdata);
            this.y = Proto.proto_util.readUByte(msdata);
            this.type = Proto.proto_util.readUByte(msdata);
        }

         /// <summary>
         /// Writes x, y and type in the same order as read.
         /// </summary>
         public void write(MemoryStream msdata)
        {
            Proto.proto_util.writeUByte(msdata, this.x);
            Proto.proto_util.writeUByte(msdata, this.y);
            Proto.proto_util.writeUByte(msdata, this.type);
        }

        /// <summary>
        /// Reads a signed 16-bit count, then that many cells, and appends them to p. A count of
        /// zero or less reads no cells.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PGuildSlayElem> p)
        {
            int num = Proto.proto_util.readShort(msdata);
            for (int i = 0; i < num; i++)
            {
                PGuildSlayElem el = new PGuildSlayElem();
                el.read(msdata);
                p.Add(el);
            }
        }

        /// <summary>
        /// Writes the count from p.Count, cast to short, then each cell's three bytes.
        /// </summary>
        public static void writeLoop(MemoryStream msdata, List<PGuildSlayElem> p)
        {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (PGuildSlayElem el in p)
            {
                el.write(msdata);
            }
        }

        /// <summary>
        /// All three fields are bytes, so the clone is fully independent.
        /// </summary>
        public PGuildSlayElem ShallowCopy()
        {
            return (PGuildSlayElem)this.MemberwiseClone();
        }

        /// <summary>
        /// Produces the same result as ShallowCopy for this class, but goes through a stream round
        /// trip.
        /// </summary>
        public PGuildSlayElem DeepCopy()
        {
            MemoryStream ms = new MemoryStream();
            this.write(ms);
            ms.Position = 0;
            PGuildSlayElem p = new PGuildSlayElem();
            p.read(ms);
            return p;
        }

    }
    /// <summary>
    /// 帮派禁地玩家排名
    /// </summary>
    [Serializable]
    public class PGuildSlayPersonalRank
    {
        /// <summary>
        /// 排名
        /// </summary>
        public ushort rank;
        /// <summary>
        /// 角色id
        /// </summary>
        public ulong id;
        /// <summary>
        /// 角色名字
        /// </summary>
        public string name = string.Empty;
        /// <summary>
        /// 帮派丶1帮主2帮副3堂主4执法5长老6精英7帮众
        /// </summary>
        public byte guildPos;
        /// <summary>
        /// 伤害
        /// </summary>
        public uint damage;

        public PGuildSlayPersonalRank()
        {
        }

        /// <summary>
        /// Reads rank, id, name, guildPos and damage, which matches the declaration order.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            this.rank = Proto.proto_util.readUShort(msdata);
            this.id = Proto.proto_util.readULong(msdata);
            this.name = Proto.proto_util.readString(msdata);
            this.guildPos = Proto.proto_util.readUByte(msdata);
            this.damage = Proto.proto_util.readUInt(msdata);
        }

         /// <summary>
         /// Writes the five fields in read's order.
         /// </summary>
         public void write(MemoryStream msdata)
        {
            Proto.proto_util.writeUShort(msdata, this.rank);
            Proto.proto_util.writeULong(msdata, this.id);
            Proto.proto_util.writeString(msdata, this.name);
            Proto.proto_util.writeUByte(msdata, this.guildPos);
            Proto.proto_util.writeUInt(msdata, this.damage);
        }

        /// <summary>
        /// Appends each personal ranking record to p in the order it appears in the stream.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PGuildSlayPersonalRank> p)
        {
            int num = Proto.proto_util.readShort(msdata);
            for (int i = 0; i < num; i++)
            {
                PGuildSlayPersonalRank el = new PGuildSlayPersonalRank();
                el.read(msdata);
                p.Add(el);
            }
        }

        /// <summary>
        /// Writes the count followed by each record.
        /// </summary>
        public static void writeLoop(MemoryStream msdata, List<PGuildSlayPersonalRank> p)
        {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (PGuildSlayPersonalRank el in p)
            {
                el.write(msdata);
            }
        }

        /// <summary>
        /// Value fields plus an immutable shared name, so the clone is effectively independent.
        /// </summary>
        public PGuildSlayPersonalRank ShallowCopy()
        {
            return (PGuildSlayPersonalRank)this.MemberwiseClone();
        }

        /// <summary>
        /// Writes the record to a fresh stream, rewinds it, and reads it back into a new instance.
        /// </summary>
        public PGuildSlayPersonalRank DeepCopy()
        {
            MemoryStream ms = new MemoryStream();
            this.write(ms);
            ms.Position = 0;
            PGuildSlayPersonalRank p = new PGuildSlayPersonalRank();
            p.read(ms);
            return p;
        }

    }
    /// <summary>
    /// 帮派禁地服务器排名
    /// </summary>
    [Serializable]
    public class PGuildSlayRank
    {
        /// <summary>
        /// 排名
        /// </summary>
        public ushort pos;
        /// <summary>
        /// 服务器Id
        /// </summary>
        public ushort serverId;
        /// <summary>
        /// 服务器名字
        /// </summary>
        public string name = string.Empty;
        /// <summary>
        /// 伤害
        /// </summary>
        public uint damage;
        /// <summary>
        /// 排名徽章
        /// </summary>
        public byte badge;

        public PGuildSlayRank()
        {
        }

        /// <summary>
        /// Reads pos, serverId, name, damage and badge. The rank is held in pos, not in a field
        /// named rank as in the other ranking classes.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            this.pos = Proto.proto_util.readUShort(msdata);
            this.serverId = Proto.proto_util.readUShort(msdata);
            this.name = Proto.proto_util.readString(msdata);
            this.damage = Proto.proto_util.readUInt(msdata);
            this.badge = Proto.proto_util.readUByte(msdata);
        }

         /// <summary>
         /// Writes the five fields in the order read consumes them.
         /// </summary>
         public void write(MemoryStream msdata)
        {
            Proto.proto_util.writeUShort(msdata, this.pos);
            Proto.proto_util.writeUShort(msdata, this.serverId);
            Proto.proto_util.writeString(msdata, this.name);
            Proto.proto_util.writeUInt(msdata, this.damage);
            Proto.proto_util.writeUByte(msdata, this.badge);
        }

        /// <summary>
        /// Reads the count and appends that many server ranking records to p.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PGuildSlayRank> p)
        {
            int num = Proto.proto_util.readShort(msdata);
            for (int i = 0; i < num; i++)
            {
                PGuildSlayRank el = new PGuildSlayRank();
                el.read(msdata);
                p.Add(el);
            }
        }

        /// <summary>
        /// Writes the 16-bit count and then each record.
        /// </summary>
        public static void writeLoop(MemoryStream msdata, List<PGuildSlayRank> p)
        {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (PGuildSlayRank el in p)
            {
                el.write(msdata);
            }
        }

        /// <summary>
        /// All fields are values apart from the immutable name, so the clone is independent.
        /// </summary>
        public PGuildSlayRank ShallowCopy()
        {
            return (PGuildSlayRank)this.MemberwiseClone();
        }

        /// <summary>
        /// Round-trips the five fields through a rewound stream to build a separate instance.
        /// </summary>
        public PGuildSlayRank DeepCopy()
        {
            MemoryStream ms = new MemoryStream();
            this.write(ms);
            ms.Position = 0;
            PGuildSlayRank p = new PGuildSlayRank();
            p.read(ms);
            return p;
        }

    }
    /// <summary>
    /// 帮派要塞
    /// </summary>
    [Serializable]
    public class PGuildWarFoothold
    {
        /// <summary>
        /// 据点Id
        /// </summary>
        public ushort id;
        /// <summary>
        /// 据点类型 1、白虎营 2、玄武营 3、青龙营 4、朱雀营
        /// </summary>
        public byte type;
        /// <summary>
        /// 积分
        /// </summary>
        public ushort score;
        /// <summary>
        /// 0不可攻打 1可攻打 2需连接
        /// </summary>
        public byte state;
        /// <summary>
        /// 我方占领(true/false)
        /// </summary>
        public bool isOccupy;
        /// <summary>
        /// 出战人数
        /// </summary>
        public byte roleNum;

        public PGuildWarFoothold()
        {
        }

        /// <summary>
        /// Reads id, type, score, state, isOccupy and roleNum in declaration order. isOccupy uses
        /// readBool and the other fields use the numeric readers.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            this.id = Proto.proto_util.readUShort(msdata);
            this.type = Proto.proto_util.readUByte(msdata);
            this.score = Proto.proto_util.readUShort(msdata);
            this.state = Proto.proto_util.readUByte(msdata);
            this.isOccupy = Proto.proto_util.readBool(msdata);
            this.roleNum = Proto.proto_util.readUByte(msdata);
        }

         /// <summary>
         /// Writes the six fields in read's order.
         /// </summary>
         public void write(MemoryStream msdata)
        {
            Proto.proto_util.writeUShort(msdata, this.id);
            Proto.proto_util.writeUByte(msdata, this.type);
            Proto.proto_util.writeUShort(msdata, this.score);
            Proto.proto_util.writeUByte(msdata, this.state);
            Proto.proto_util.writeBool(msdata, this.isOccupy);
            Proto.proto_util.writeUByte(msdata, this.roleNum);
        }

        /// <summary>
        /// Appends each stronghold record to p in stream order.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PGuildWarFoothold> p)
        {
            int num = Proto.proto_util.readShort(msdata);
            for (int i = 0; i < num; i++)
            {
                PGuildWarFoothold el = new PGuildWarFoothold();
                el.read(msdata);
                p.Add(el);
            }
        }

        /// <summary>
        /// Writes the count as a short, then each stronghold.
        /// </summary>
        public static void writeLoop(MemoryStream msdata, List<PGuildWarFoothold> p)
        {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (PGuildWarFoothold el in p)
            {
                el.write(msdata);
            }
        }

        /// <summary>
        /// Every field is a value type, so the clone is fully independent.
        /// </summary>
        public PGuildWarFoothold ShallowCopy()
        {
            return (PGuildWarFoothold)this.MemberwiseClone();
        }

        /// <summary>
        /// Copies the record by writing it out and reading it back from position 0.
        /// </summary>
        public PGuildWarFoothold DeepCopy()
        {
            MemoryStream ms = new MemoryStream();
            this.write(ms);
            ms.Position = 0;
            PGuildWarFoothold p = new PGuildWarFoothold();
            p.read(ms);
            return p;
        }

    }
    /// <summary>
    /// 比赛结果信息
    /// </summary>
    [Serializable]
    public class PGuildWarMatchResult
    {
        /// <summary>
        /// 小组ID
        /// </summary>
        public byte group;
        /// <summary>
        /// 名次
        /// </summary>
        public byte pos;
        /// <summary>
        /// 角色ID
        /// </summary>
        public ulong roleId;
        /// <summary>
        /// 玩家角色名字
        /// </summary>
        public string name = string.Empty;
        /// <summary>
        /// 玩家职业
        /// </summary>
        public byte job;

        public PGuildWarMatchResult()
        {
        }

        /// <summary>
        /// Reads group, pos, roleId, name and job in declaration order; the string sits between
        /// roleId and job.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            this.group = Proto.proto_util.readUByte(msdata);
            this.pos = Proto.proto_util.readUByte(msdata);
            this.roleId = Proto.proto_util.readULong(msdata);
            this.name = Proto.proto_util.readString(msdata);
            this.job = Proto.proto_util.readUByte(msdata);
        }

         /// <summary>
         /// Writes the five fields in the order read expects.
         /// </summary>
         public void write(MemoryStream msdata)
        {
            Proto.proto_util.writeUByte(msdata, this.group);
            Proto.proto_util.writeUByte(msdata, this.pos);
            Proto.proto_util.writeULong(msdata, this.roleId);
            Proto.proto_util.writeString(msdata, this.name);
            Proto.proto_util.writeUByte(msdata, this.job);
        }

        /// <summary>
        /// Reads the count and appends that many result records to p.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PGuildWarMatchResult> p)
        {
            int num = Proto.proto_util.readShort(msdata);
            for (int i = 0; i < num; i++)
            {
                PGuildWarMatchResult el = new PGuildWarMatchResult();
                el.read(msdata);
                p.Add(el);
            }
        }

        /// <summary>
        /// Writes the count followed by each result.
        /// </summary>
        public static void writeLoop(MemoryStream msdata, List<PGuildWarMatchResult> p)
        {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (PGuildWarMatchResult el in p)
            {
                el.write(msdata);
            }
        }

        /// <summary>
        /// Only the immutable name string is shared between the original and the clone.
        /// </summary>
        public PGuildWarMatchResult ShallowCopy()
        {
            return (PGuildWarMatchResult)this.MemberwiseClone();
        }

        /// <summary>
        /// Builds a separate result record through a stream round trip.
        /// </summary>
        public PGuildWarMatchResult DeepCopy()
        {
            MemoryStream ms = new MemoryStream();
            this.write(ms);
            ms.Position = 0;
            PGuildWarMatchResult p = new PGuildWarMatchResult();
            p.read(ms);
            return p;
        }

    }
    /// <summary>
    /// 帮派排名信息
    /// </summary>
    [Serializable]
    public class PGuildWarRank
    {
        /// <summary>
        /// 排名
        /// </summary>
        public byte pos;
        /// <summary>
        /// 帮派ID
        /// </summary>
        public uint guildId;
        /// <summary>
        /// 帮派名
        /// </summary>
        public string name = string.Empty;

        public PGuildWarRank()
        {
        }

        /// <summary>
        /// Reads pos, guildId and name, in declaration order. pos is a single byte, so it covers
        /// positions 0 to 255.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            this.pos = Proto.proto_util.readUByte(msdata);
            this.guildId = Proto.proto_util.readUInt(msdata);
            this.name = Proto.proto_util.readString(msdata);
        }

         /// <summary>
         /// Writes the three fields in the same order as read.
         /// </summary>
         public void write(MemoryStream msdata)
        {
            Proto.proto_util.writeUByte(msdata, this.pos);
            Proto.proto_util.writeUInt(msdata, this.guildId);
            Proto.proto_util.writeString(msdata, this.name);
        }

        /// <summary>
        /// Appends each guild ranking entry to p after any entries already in it.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PGuildWarRank> p)
        {
            int num = Proto.proto_util.readShort(msdata);
            for (int i = 0; i < num; i++)
            {
                PGuildWarRank el = new PGuildWarRank();
                el.read(msdata);
                p.Add(el);
            }
        }

        /// <summary>
        /// Writes the 16-bit count, then each entry in list order.
        /// </summary>
        public static void writeLoop(MemoryStream msdata, List<PGuildWarRank> p)
        {
            Proto.proto_util.writeShort(msdata, (short)p.Count);
            foreach (PGuildWarRank el in p)
            {
                el.write(msdata);
            }
        }

        /// <summary>
        /// A memberwise clone that shares only the immutable name string.
        /// </summary>
        public PGuildWarRank ShallowCopy()
        {
            return (PGuildWarRank)this.MemberwiseClone();
        }

        /// <summary>
        /// Writes the entry to a new stream, rewinds it to 0, and reads it into a fresh instance.
        /// </summary>
        public PGuildWarRank DeepCopy()
        {
            MemoryStream ms = new MemoryStream();
            this.write(ms);
            ms.Position = 0;
            PGuildWarRank p = new PGuildWarRank();
            p.read(ms);
            return p;
        }

    }
}
