/*
 * Turns flat game records to and from a MemoryStream, one field at a time, through proto_util's
 * typed read and write helpers. In each class, read and write visit the same fields in the same
 * order, so a record only decodes correctly when both sides keep that order. To move lists of
 * records, the static readLoop and writeLoop put a short count before the records, which are
 * written back to back. PTemper and PTrainAttr also carry uint lists through proto_util's loop
 * helpers. DeepCopy reuses this same format: it writes to a scratch stream and reads the bytes
 * back. ShallowCopy is a plain MemberwiseClone.
 */
using Proto;
namespace PCustomDataType
{
    /// <summary>
    /// Four plain value fields, so a copy made either way is fully independent of the original. The
    /// Serializable attribute only matters to runtime serializers that honor it, and it has no
    /// effect on the read and write format below.
    /// </summary>
    [System.Serializable]
    public class PSuperGiftLimit
    {
        public uint id;
        public byte index;
        public byte vip;
        public byte limit;
        public PSuperGiftLimit()
        {
        }
        /// <summary>
        /// Reads in the order id, index, vip, limit, the same order write uses. Swapping two lines
        /// here without swapping them in write would give shifted, wrong values rather than an
        /// error.
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {
            id = proto_util.readUInt(msdata);
            index = proto_util.readUByte(msdata);
            vip = proto_util.readUByte(msdata);
            limit = proto_util.readUByte(msdata);
        }
        public void write(System.IO.MemoryStream msdata)
        {
            proto_util.writeUInt(msdata, id);
            proto_util.writeUByte(msdata, index);
            proto_util.writeUByte(msdata, vip);
            proto_util.writeUByte(msdata, limit);
        }
        /// <summary>
        /// Reads the element count once, before the loop, then builds that many records from the
        /// current stream position. A count of zero or below runs no iterations. New records are
        /// appended, so whatever p already holds stays in front of them.
        /// </summary>
        public static void readLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PSuperGiftLimit> p)
        {
            // The count is read once, before the first iteration, so the loop condition never
            // reads from the stream again.
            for (int len = proto_util.readShort(msdata), i = 0; i < len; ++i)
            {
                PSuperGiftLimit tmp = new PSuperGiftLimit();
                tmp.read(msdata);
                p.Add(tmp);
            }
        }
        /// <summary>
        /// Writes the count as a short, then each record in list order. The cast keeps the count
        /// only up to 32767 entries. For example, 40000 becomes -25536, and readLoop would then
        /// read no records. A null list throws at p.Count before anything is written.
        /// </summary>
        public static void writeLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PSuperGiftLimit> p)
        {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PSuperGiftLimit tmp in p)
            {
                tmp.write(msdata);
            }
        }
        /// <summary>
        /// MemberwiseClone copies the four numeric fields, so changing the clone never touches the
        /// original.
        /// </summary>
        public PSuperGiftLimit ShallowCopy()
        {
            return (PSuperGiftLimit)this.MemberwiseClone();
        }
        /// <summary>
        /// Copies by writing this record into a fresh stream and reading it back into a new
        /// instance. The result is only as faithful as the match between write and read.
        /// </summary>
        public PSuperGiftLimit DeepCopy()
        {
            System.IO.MemoryStream tmpStream = new System.IO.MemoryStream();
            this.write(tmpStream);
            // Writing leaves the position at the end of the data. Without rewinding, read would
            // start past the last byte and the copy would come out wrong.
            tmpStream.Position = 0;
            PSuperGiftLimit tmp = new PSuperGiftLimit();
            tmp.read(tmpStream);
            return tmp;
        }
    }
    /// <summary>
    /// Two value fields: a ushort id followed by a uint time, in that order on the stream.
    /// </summary>
    [System.Serializable]
    public class PSysBuff
    {
        public ushort id;
        public uint time;
        public PSysBuff()
        {
        }
        /// <summary>
        /// Reads id as a ushort and time as a uint. The widths must match those in write for the
        /// next record in a list to start at the right place.
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {
            id = proto_util.readUShort(msdata);
            time = proto_util.readUInt(msdata);
        }
        public void write(System.IO.MemoryStream msdata)
        {
            proto_util.writeUShort(msdata, id);
            proto_util.writeUInt(msdata, time);
        }
        /// <summary>
        /// The caller supplies the list, which must not be null if the count is positive. Existing
        /// entries stay put and the decoded ones follow them.
        /// </summary>
        public static void readLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PSysBuff> p)
        {
            for (int len = proto_util.readShort(msdata), i = 0; i < len; ++i)
            {
                PSysBuff tmp = new PSysBuff();
                tmp.read(msdata);
                p.Add(tmp);
            }
        }
        public static void writeLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PSysBuff> p)
        {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PSysBuff tmp in p)
            {
                tmp.write(msdata);
            }
        }
        public PSysBuff ShallowCopy()
        {
            return (PSysBuff)this.MemberwiseClone();
        }
        /// <summary>
        /// Since both fields are value types, this gives the same result as ShallowCopy but goes
        /// through a temporary stream.
        /// </summary>
        public PSysBuff DeepCopy()
        {
            System.IO.MemoryStream tmpStream = new System.IO.MemoryStream();
            this.write(tmpStream);
            tmpStream.Position = 0;
            PSysBuff tmp = new PSysBuff();
            tmp.read(tmpStream);
            return tmp;
        }
    }
    /// <summary>
    /// A ulong id paired with a one-byte type. The id comes first on the stream.
    /// </summary>
    [System.Serializable]
    public class PTarget
    {
        public ulong id;
        public byte type;
        public PTarget()
        {
        }
        /// <summary>
        /// Reads the wide id first, then the type byte, mirroring write.
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {
            id = proto_util.readULong(msdata);
            type = proto_util.readUByte(msdata);
        }
        public void write(System.IO.MemoryStream msdata)
        {
            proto_util.writeULong(msdata, id);
            proto_util.writeUByte(msdata, type);
        }
        public static void readLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PTarget> p)
        {
            for (int len = proto_util.readShort(msdata), i = 0; i < len; ++i)
            {
                PTarget tmp = new PTarget();
                tmp.read(msdata);
                p.Add(tmp);
            }
        }
        /// <summary>
        /// With an empty list, only the count 0 is written. readLoop then reads 0 and adds nothing.
        /// </summary>
        public static void writeLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PTarget> p)
        {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PTarget tmp in p)
            {
                tmp.write(msdata);
            }
        }
        public PTarget ShallowCopy()
        {
            return (PTarget)this.MemberwiseClone();
        }
        public PTarget DeepCopy()
        {
            System.IO.MemoryStream tmpStream = new System.IO.MemoryStream();
            this.write(tmpStream);
            tmpStream.Position = 0;
            PTarget tmp = new PTarget();
            tmp.read(tmpStream);
            return tmp;
        }
    }
    /// <summary>
    /// One byte of type followed by three ushort counters. All four are value types, so ShallowCopy
    /// already fully separates copies.
    /// </summary>
    [System.Serializable]
    public class PTaskCount
    {
        public byte type;
        public ushort accept;
        public ushort giveup;
        public ushort total;
        public PTaskCount()
        {
        }
        /// <summary>
        /// Order on the stream is type, accept, giveup, total. Adding a field means adding it at
        /// the matching spot in both read and write.
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {
            type = proto_util.readUByte(msdata);
            accept = proto_util.readUShort(msdata);
            giveup = proto_util.readUShort(msdata);
            total = proto_util.readUShort(msdata);
        }
        public void write(System.IO.MemoryStream msdata)
        {
            proto_util.writeUByte(msdata, type);
            proto_util.writeUShort(msdata, accept);
            proto_util.writeUShort(msdata, giveup);
            proto_util.writeUShort(msdata, total);
        }
        public static void readLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PTaskCount> p)
        {
            for (int len = proto_util.readShort(msdata), i = 0; i < len; ++i)
            {
                PTaskCount tmp = new PTaskCount();
                tmp.read(msdata);
                p.Add(tmp);
            }
        }
        public static void writeLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PTaskCount> p)
        {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PTaskCount tmp in p)
            {
                tmp.write(msdata);
            }
        }
        public PTaskCount ShallowCopy()
        {
            return (PTaskCount)this.MemberwiseClone();
        }
        public PTaskCount DeepCopy()
        {
            System.IO.MemoryStream tmpStream = new System.IO.MemoryStream();
            this.write(tmpStream);
            tmpStream.Position = 0;
            PTaskCount tmp = new PTaskCount();
            tmp.read(tmpStream);
            return tmp;
        }
    }
    /// <summary>
    /// Three uint identifiers followed by two ushort coordinates, in declaration order on the
    /// stream.
    /// </summary>
    [System.Serializable]
    public class PTaskNpc
    {
        public uint id;
        public uint npcId;
        public uint mapId;
        public ushort x;
        public ushort y;
        public PTaskNpc()
        {
        }
        /// <summary>
        /// The coordinates come last, after the three uint fields, and are read as ushort in both
        /// places.
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {
            id = proto_util.readUInt(msdata);
            npcId = proto_util.readUInt(msdata);
            mapId = proto_util.readUInt(msdata);
            x = proto_util.readUShort(msdata);
            y = proto_util.readUShort(msdata);
        }
        public void write(System.IO.MemoryStream msdata)
        {
            proto_util.writeUInt(msdata, id);
            proto_util.writeUInt(msdata, npcId);
            proto_util.writeUInt(msdata, mapId);
            proto_util.writeUShort(msdata, x);
            proto_util.writeUShort(msdata, y);
        }
        /// <summary>
        /// Each record reads exactly five fields, so the stream position after one record is where
        /// the next one starts. Three records follow a count of 3 with nothing between them.
        /// </summary>
        public static void readLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PTaskNpc> p)
        {
            for (int len = proto_util.readShort(msdata), i = 0; i < len; ++i)
            {
                PTaskNpc tmp = new PTaskNpc();
                tmp.read(msdata);
                p.Add(tmp);
            }
        }
        public static void writeLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PTaskNpc> p)
        {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PTaskNpc tmp in p)
            {
                tmp.write(msdata);
            }
        }
        public PTaskNpc ShallowCopy()
        {
            return (PTaskNpc)this.MemberwiseClone();
        }
        public PTaskNpc DeepCopy()
        {
            System.IO.MemoryStream tmpStream = new System.IO.MemoryStream();
            this.write(tmpStream);
            tmpStream.Position = 0;
            PTaskNpc tmp = new PTaskNpc();
            tmp.read(tmpStream);
            return tmp;
        }
    }
    /// <summary>
    /// A uint id, a byte type and two ushort fields, written in declaration order.
    /// </summary>
    [System.Serializable]
    public class PTaskTrack
    {
        public uint id;
        public byte type;
        public ushort n;
        public ushort sum;
        public PTaskTrack()
        {
        }
        /// <summary>
        /// Reads id, type, n, sum. The names n and sum are just what write emits in the same
        /// positions.
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {
            id = proto_util.readUInt(msdata);
            type = proto_util.readUByte(msdata);
            n = proto_util.readUShort(msdata);
            sum = proto_util.readUShort(msdata);
        }
        public void write(System.IO.MemoryStream msdata)
        {
            proto_util.writeUInt(msdata, id);
            proto_util.writeUByte(msdata, type);
            proto_util.writeUShort(msdata, n);
            proto_util.writeUShort(msdata, sum);
        }
        public static void readLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PTaskTrack> p)
        {
            for (int len = proto_util.readShort(msdata), i = 0; i < len; ++i)
            {
                PTaskTrack tmp = new PTaskTrack();
                tmp.read(msdata);
                p.Add(tmp);
            }
        }
        /// <summary>
        /// Writes in list order, so readLoop rebuilds the list in that same order.
        /// </summary>
        public static void writeLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PTaskTrack> p)
        {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PTaskTrack tmp in p)
            {
                tmp.write(msdata);
            }
        }
        public PTaskTrack ShallowCopy()
        {
            return (PTaskTrack)this.MemberwiseClone();
        }
        public PTaskTrack DeepCopy()
        {
            System.IO.MemoryStream tmpStream = new System.IO.MemoryStream();
            this.write(tmpStream);
            tmpStream.Position = 0;
            PTaskTrack tmp = new PTaskTrack();
            tmp.read(tmpStream);
            return tmp;
        }
    }
    /// <summary>
    /// A uint id followed by three one-byte fields, which limits each of those three to 0 through
    /// 255.
    /// </summary>
    [System.Serializable]
    public class PTeamDungeon
    {
        public uint id;
        public byte useTimes;
        public byte totalTimes;
        public byte star;
        public PTeamDungeon()
        {
        }
        /// <summary>
        /// Reads id, useTimes, totalTimes, star. The three byte fields take the same order in
        /// write.
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {
            id = proto_util.readUInt(msdata);
            useTimes = proto_util.readUByte(msdata);
            totalTimes = proto_util.readUByte(msdata);
            star = proto_util.readUByte(msdata);
        }
        public void write(System.IO.MemoryStream msdata)
        {
            proto_util.writeUInt(msdata, id);
            proto_util.writeUByte(msdata, useTimes);
            proto_util.writeUByte(msdata, totalTimes);
            proto_util.writeUByte(msdata, star);
        }
        public static void readLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PTeamDungeon> p)
        {
            for (int len = proto_util.readShort(msdata), i = 0; i < len; ++i)
            {
                PTeamDungeon tmp = new PTeamDungeon();
                tmp.read(msdata);
                p.Add(tmp);
            }
        }
        public static void writeLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PTeamDungeon> p)
        {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PTeamDungeon tmp in p)
            {
                tmp.write(msdata);
            }
        }
        public PTeamDungeon ShallowCopy()
        {
            return (PTeamDungeon)this.MemberwiseClone();
        }
        public PTeamDungeon DeepCopy()
        {
            System.IO.MemoryStream tmpStream = new System.IO.MemoryStream();
            this.write(tmpStream);
            tmpStream.Position = 0;
            PTeamDungeon tmp = new PTeamDungeon();
            tmp.read(tmpStream);
            return tmp;
        }
    }
    /// <summary>
    /// Holds a string among numeric fields. name starts as string.Empty, so a fresh instance has a
    /// non-null name until read or other code assigns one.
    /// </summary>
    [System.Serializable]
    public class PTeamListInfo
    {
        public uint teamId;
        public uint mapId;
        public ulong fightPoint;
        public byte memberNum;
        public byte memberSum;
        public string name = string.Empty;
        public PTeamListInfo()
        {
        }
        /// <summary>
        /// On the stream, name comes third, after teamId and mapId, even though it is declared
        /// last. The order of read and write calls sets the layout, not the order of the fields in
        /// the class.
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {
            teamId = proto_util.readUInt(msdata);
            mapId = proto_util.readUInt(msdata);
            name = proto_util.readString(msdata);
            fightPoint = proto_util.readULong(msdata);
            memberNum = proto_util.readUByte(msdata);
            memberSum = proto_util.readUByte(msdata);
        }
        /// <summary>
        /// Writes name in the same third slot that read expects. Moving it would shift every field
        /// after it.
        /// </summary>
        public void write(System.IO.MemoryStream msdata)
        {
            proto_util.writeUInt(msdata, teamId);
            proto_util.writeUInt(msdata, mapId);
            proto_util.writeString(msdata, name);
            proto_util.writeULong(msdata, fightPoint);
            proto_util.writeUByte(msdata, memberNum);
            proto_util.writeUByte(msdata, memberSum);
        }
        public static void readLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PTeamListInfo> p)
        {
            for (int len = proto_util.readShort(msdata), i = 0; i < len; ++i)
            {
                PTeamListInfo tmp = new PTeamListInfo();
                tmp.read(msdata);
                p.Add(tmp);
            }
        }
        public static void writeLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PTeamListInfo> p)
        {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PTeamListInfo tmp in p)
            {
                tmp.write(msdata);
            }
        }
        /// <summary>
        /// The clone shares the name string with the original. Strings cannot be changed in place,
        /// so assigning a new name to one copy leaves the other as it was.
        /// </summary>
        public PTeamListInfo ShallowCopy()
        {
            return (PTeamListInfo)this.MemberwiseClone();
        }
        public PTeamListInfo DeepCopy()
        {
            System.IO.MemoryStream tmpStream = new System.IO.MemoryStream();
            this.write(tmpStream);
            tmpStream.Position = 0;
            PTeamListInfo tmp = new PTeamListInfo();
            tmp.read(tmpStream);
            return tmp;
        }
    }
    /// <summary>
    /// The largest record here, with thirteen fields mixing byte, ushort, uint, ulong and one
    /// string.
    /// </summary>
    [System.Serializable]
    public class PTeamMember
    {
        public byte pos;
        public ulong id;
        public byte sex;
        public byte job;
        public ushort lvl;
        public ulong fight;
        public uint weaponId;
        public uint fashionId;
        public uint wing;
        public byte wingAwakeLevel;
        public byte weaponStar;
        public byte fashionStar;
        public string name = string.Empty;
        public PTeamMember()
        {
        }
        /// <summary>
        /// Layout is pos, id, name, sex, job, lvl, fight, weaponId, fashionId, wing, then the three
        /// trailing bytes. name sits third on the stream though it is declared last.
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {
            pos = proto_util.readUByte(msdata);
            id = proto_util.readULong(msdata);
            name = proto_util.readString(msdata);
            sex = proto_util.readUByte(msdata);
            job = proto_util.readUByte(msdata);
            lvl = proto_util.readUShort(msdata);
            fight = proto_util.readULong(msdata);
            weaponId = proto_util.readUInt(msdata);
            fashionId = proto_util.readUInt(msdata);
            wing = proto_util.readUInt(msdata);
            wingAwakeLevel = proto_util.readUByte(msdata);
            weaponStar = proto_util.readUByte(msdata);
            fashionStar = proto_util.readUByte(msdata);
        }
        /// <summary>
        /// Must follow read's order exactly. The string in third place means its length is whatever
        /// writeString produces, so the later fields have no fixed offset.
        /// </summary>
        public void write(System.IO.MemoryStream msdata)
        {
            proto_util.writeUByte(msdata, pos);
            proto_util.writeULong(msdata, id);
            proto_util.writeString(msdata, name);
            proto_util.writeUByte(msdata, sex);
            proto_util.writeUByte(msdata, job);
            proto_util.writeUShort(msdata, lvl);
            proto_util.writeULong(msdata, fight);
            proto_util.writeUInt(msdata, weaponId);
            proto_util.writeUInt(msdata, fashionId);
            proto_util.writeUInt(msdata, wing);
            proto_util.writeUByte(msdata, wingAwakeLevel);
            proto_util.writeUByte(msdata, weaponStar);
            proto_util.writeUByte(msdata, fashionStar);
        }
        public static void readLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PTeamMember> p)
        {
            for (int len = proto_util.readShort(msdata), i = 0; i < len; ++i)
            {
                PTeamMember tmp = new PTeamMember();
                tmp.read(msdata);
                p.Add(tmp);
            }
        }
        public static void writeLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PTeamMember> p)
        {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PTeamMember tmp in p)
            {
                tmp.write(msdata);
            }
        }
        public PTeamMember ShallowCopy()
        {
            return (PTeamMember)this.MemberwiseClone();
        }
        /// <summary>
        /// Rebuilds all thirteen fields through the stream, including a name taken from the decoded
        /// bytes.
        /// </summary>
        public PTeamMember DeepCopy()
        {
            System.IO.MemoryStream tmpStream = new System.IO.MemoryStream();
            this.write(tmpStream);
            tmpStream.Position = 0;
            PTeamMember tmp = new PTeamMember();
            tmp.read(tmpStream);
            return tmp;
        }
    }
    /// <summary>
    /// Two bytes followed by two uint lists. The lists are created at construction, so read can
    /// fill them without allocating.
    /// </summary>
    [System.Serializable]
    public class PTemper
    {
        public byte slot;
        public byte isUpgrade;
        /// <summary>
        /// The first of the two lists on the stream. readLoopUInt fills this same list instance in
        /// place.
        /// </summary>
        public System.Collections.Generic.List<uint> temper = new System.Collections.Generic.List<uint>();
        public System.Collections.Generic.List<uint> temperTmp = new System.Collections.Generic.List<uint>();
        public PTemper()
        {
        }
        /// <summary>
        /// The two bytes come first, then temper, then temperTmp, each through proto_util's uint
        /// loop helpers. Reusing an instance leaves it to readLoopUInt whether earlier list
        /// contents are kept.
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {
            slot = proto_util.readUByte(msdata);
            isUpgrade = proto_util.readUByte(msdata);
            proto_util.readLoopUInt(msdata, temper);
            proto_util.readLoopUInt(msdata, temperTmp);
        }
        public void write(System.IO.MemoryStream msdata)
        {
            proto_util.writeUByte(msdata, slot);
            proto_util.writeUByte(msdata, isUpgrade);
            proto_util.writeLoopUInt(msdata, temper);
            proto_util.writeLoopUInt(msdata, temperTmp);
        }
        /// <summary>
        /// Each new PTemper starts with empty lists, so its lists hold only what this record's
        /// bytes supply.
        /// </summary>
        public static void readLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PTemper> p)
        {
            for (int len = proto_util.readShort(msdata), i = 0; i < len; ++i)
            {
                PTemper tmp = new PTemper();
                tmp.read(msdata);
                p.Add(tmp);
            }
        }
        public static void writeLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PTemper> p)
        {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PTemper tmp in p)
            {
                tmp.write(msdata);
            }
        }
        /// <summary>
        /// MemberwiseClone copies the list references, not the lists. After this, adding to temper
        /// on the clone also changes the original's temper.
        /// </summary>
        public PTemper ShallowCopy()
        {
            return (PTemper)this.MemberwiseClone();
        }
        /// <summary>
        /// Unlike ShallowCopy, the new instance has its own list objects, filled from the stream.
        /// Changes to its lists stay separate from this one.
        /// </summary>
        public PTemper DeepCopy()
        {
            System.IO.MemoryStream tmpStream = new System.IO.MemoryStream();
            this.write(tmpStream);
            tmpStream.Position = 0;
            PTemper tmp = new PTemper();
            tmp.read(tmpStream);
            return tmp;
        }
    }
    /// <summary>
    /// A one-byte id followed by a ushort and three uint fields, in declaration order.
    /// </summary>
    [System.Serializable]
    public class PTiangong
    {
        public byte id;
        public ushort lvl;
        public uint exp;
        public uint trumpId;
        public uint fightPoint;
        public PTiangong()
        {
        }
        /// <summary>
        /// Reads id, lvl, exp, trumpId, fightPoint, mirroring write. fightPoint is a uint here,
        /// narrower than the ulong fightPoint of PTeamListInfo.
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {
            id = proto_util.readUByte(msdata);
            lvl = proto_util.readUShort(msdata);
            exp = proto_util.readUInt(msdata);
            trumpId = proto_util.readUInt(msdata);
            fightPoint = proto_util.readUInt(msdata);
        }
        public void write(System.IO.MemoryStream msdata)
        {
            proto_util.writeUByte(msdata, id);
            proto_util.writeUShort(msdata, lvl);
            proto_util.writeUInt(msdata, exp);
            proto_util.writeUInt(msdata, trumpId);
            proto_util.writeUInt(msdata, fightPoint);
        }
        public static void readLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PTiangong> p)
        {
            for (int len = proto_util.readShort(msdata), i = 0; i < len; ++i)
            {
                PTiangong tmp = new PTiangong();
                tmp.read(msdata);
                p.Add(tmp);
            }
        }
        public static void writeLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PTiangong> p)
        {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PTiangong tmp in p)
            {
                tmp.write(msdata);
            }
        }
        public PTiangong ShallowCopy()
        {
            return (PTiangong)this.MemberwiseClone();
        }
        /// <summary>
        /// All five fields are numbers, so this round trip matches ShallowCopy's result.
        /// </summary>
        public PTiangong DeepCopy()
        {
            System.IO.MemoryStream tmpStream = new System.IO.MemoryStream();
            this.write(tmpStream);
            tmpStream.Position = 0;
            PTiangong tmp = new PTiangong();
            tmp.read(tmpStream);
            return tmp;
        }
    }
    /// <summary>
    /// A string and two uints. name is declared last but goes first on the stream.
    /// </summary>
    [System.Serializable]
    public class PTradeLog
    {
        public uint price;
        public uint time;
        public string name = string.Empty;
        public PTradeLog()
        {
        }
        /// <summary>
        /// The string is read first, so the two uint fields start wherever readString leaves the
        /// position.
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {
            name = proto_util.readString(msdata);
            price = proto_util.readUInt(msdata);
            time = proto_util.readUInt(msdata);
        }
        /// <summary>
        /// Writes name before price and time, matching read.
        /// </summary>
        public void write(System.IO.MemoryStream msdata)
        {
            proto_util.writeString(msdata, name);
            proto_util.writeUInt(msdata, price);
            proto_util.writeUInt(msdata, time);
        }
        public static void readLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PTradeLog> p)
        {
            for (int len = proto_util.readShort(msdata), i = 0; i < len; ++i)
            {
                PTradeLog tmp = new PTradeLog();
                tmp.read(msdata);
                p.Add(tmp);
            }
        }
        public static void writeLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PTradeLog> p)
        {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PTradeLog tmp in p)
            {
                tmp.write(msdata);
            }
        }
        public PTradeLog ShallowCopy()
        {
            return (PTradeLog)this.MemberwiseClone();
        }
        public PTradeLog DeepCopy()
        {
            System.IO.MemoryStream tmpStream = new System.IO.MemoryStream();
            this.write(tmpStream);
            tmpStream.Position = 0;
            PTradeLog tmp = new PTradeLog();
            tmp.read(tmpStream);
            return tmp;
        }
    }
    /// <summary>
    /// A uint id and a uint list. The list is allocated at construction and shared, not copied, by
    /// ShallowCopy.
    /// </summary>
    [System.Serializable]
    public class PTrainAttr
    {
        public uint id;
        public System.Collections.Generic.List<uint> trainAttr = new System.Collections.Generic.List<uint>();
        public PTrainAttr()
        {
        }
        /// <summary>
        /// The id comes first, then the list through readLoopUInt. The list's own encoding comes
        /// from proto_util and follows the id directly.
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {
            id = proto_util.readUInt(msdata);
            proto_util.readLoopUInt(msdata, trainAttr);
        }
        public void write(System.IO.MemoryStream msdata)
        {
            proto_util.writeUInt(msdata, id);
            proto_util.writeLoopUInt(msdata, trainAttr);
        }
        public static void readLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PTrainAttr> p)
        {
            for (int len = proto_util.readShort(msdata), i = 0; i < len; ++i)
            {
                PTrainAttr tmp = new PTrainAttr();
                tmp.read(msdata);
                p.Add(tmp);
            }
        }
        public static void writeLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PTrainAttr> p)
        {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PTrainAttr tmp in p)
            {
                tmp.write(msdata);
            }
        }
        /// <summary>
        /// The clone and the original point to the same trainAttr list, so changing its contents
        /// through either one is seen by both.
        /// </summary>
        public PTrainAttr ShallowCopy()
        {
            return (PTrainAttr)this.MemberwiseClone();
        }
        /// <summary>
        /// Gives the copy a list of its own, filled from the scratch stream, so later edits to
        /// either list stay separate.
        /// </summary>
        public PTrainAttr DeepCopy()
        {
            System.IO.MemoryStream tmpStream = new System.IO.MemoryStream();
            this.write(tmpStream);
            tmpStream.Position = 0;
            PTrainAttr tmp = new PTrainAttr();
            tmp.read(tmpStream);
            return tmp;
        }
    }
    /// <summary>
    /// Three one-byte fields, in the order treaId, type, star.
    /// </summary>
    [System.Serializable]
    public class PTreasure
    {
        public byte treaId;
        public byte type;
        public byte star;
        public PTreasure()
        {
        }
        /// <summary>
        /// Each field is read as an unsigned byte, so each value is limited to 0 through 255 in
        /// both directions.
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {
            treaId = proto_util.readUByte(msdata);
            type = proto_util.readUByte(msdata);
            star = proto_util.readUByte(msdata);
        }
        public void write(System.IO.MemoryStream msdata)
        {
            proto_util.writeUByte(msdata, treaId);
            proto_util.writeUByte(msdata, type);
            proto_util.writeUByte(msdata, star);
        }
        public static void readLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PTreasure> p)
        {
            for (int len = proto_util.readShort(msdata), i = 0; i < len; ++i)
            {
                PTreasure tmp = new PTreasure();
                tmp.read(msdata);
                p.Add(tmp);
            }
        }
        public static void writeLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PTreasure> p)
        {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PTreasure tmp in p)
            {
                tmp.write(msdata);
            }
        }
        public PTreasure ShallowCopy()
        {
            return (PTreasure)this.MemberwiseClone();
        }
        public PTreasure DeepCopy()
        {
            System.IO.MemoryStream tmpStream = new System.IO.MemoryStream();
            this.write(tmpStream);
            tmpStream.Position = 0;
            PTreasure tmp = new PTreasure();
            tmp.read(tmpStream);
            return tmp;
        }
    }
    /// <summary>
    /// A uint mapid followed by a byte, a ushort and two bytes, in declaration order.
    /// </summary>
    [System.Serializable]
    public class PTrialInfo
    {
        public uint mapid;
        public byte grade;
        public ushort energy;
        public byte wave;
        public byte waveSum;
        public PTrialInfo()
        {
        }
        /// <summary>
        /// Reads mapid, grade, energy, wave, waveSum. energy is the only ushort, sitting between
        /// two byte fields.
        /// </summary>
        public void read(System.IO.MemoryStream msdata)
        {
            mapid = proto_util.readUInt(msdata);
            grade = proto_util.readUByte(msdata);
            energy = proto_util.readUShort(msdata);
            wave = proto_util.readUByte(msdata);
            waveSum = proto_util.readUByte(msdata);
        }
        public void write(System.IO.MemoryStream msdata)
        {
            proto_util.writeUInt(msdata, mapid);
            proto_util.writeUByte(msdata, grade);
            proto_util.writeUShort(msdata, energy);
            proto_util.writeUByte(msdata, wave);
            proto_util.writeUByte(msdata, waveSum);
        }
        /// <summary>
        /// Reads a count and then that many five-field records. If the stream runs out before the
        /// count is met, the outcome depends on proto_util's read helpers.
        /// </summary>
        public static void readLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PTrialInfo> p)
        {
            for (int len = proto_util.readShort(msdata), i = 0; i < len; ++i)
            {
                PTrialInfo tmp = new PTrialInfo();
                tmp.read(msdata);
                p.Add(tmp);
            }
        }
        public static void writeLoop(System.IO.MemoryStream msdata, System.Collections.Generic.List<PTrialInfo> p)
        {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PTrialInfo tmp in p)
            {
                tmp.write(msdata);
            }
        }
        public PTrialInfo ShallowCopy()
        {
            return (PTrialInfo)this.MemberwiseClone();
        }
        /// <summary>
        /// Rebuilds the record from its own bytes. All fields are value types, so the copy is fully
        /// separate from the original.
        /// </summary>
        public PTrialInfo DeepCopy()
        {
            System.IO.MemoryStream tmpStream = new System.IO.MemoryStream();
            this.write(tmpStream);
            tmpStream.Position = 0;
            PTrialInfo tmp = new PTrialInfo();
            tmp.read(tmpStream);
            return tmp;
        }
    }
}
