/*
 * Defines a set of message records that turn their fields into bytes on a MemoryStream and back
 * again, using the Proto.proto_util reader and writer helpers. Every class follows one pattern.
 * read and write handle a single record field by field in a fixed order. readLoop and writeLoop
 * handle a list as a short count followed by that many records. DeepCopy reuses write and read
 * through a scratch stream, while ShallowCopy clones the fields directly. The stream's position is
 * the only state passed between calls, so records in one stream must be read back in the same
 * order and with the same types they were written.
 */
using System.Collections.Generic;
using System.IO;

namespace PCustomDataType
{
    /// <summary>
    /// Two-field record made of one byte followed by one unsigned 32-bit value, read and written in
    /// that order.
    /// </summary>
    [System.Serializable]
		public class PGuildWarRecordUpdate
		{
		    public byte type;
		    public uint val;

		    public PGuildWarRecordUpdate()
		    {
		    }

		    /// <summary>
		    /// Reads from the stream's current position and leaves it just past this record, so a
		    /// caller can decode several records in a row without tracking offsets.
		    /// </summary>
		    public void read(System.IO.MemoryStream msdata)
		    {
		        this.type = Proto.proto_util.readUByte(msdata);
		        this.val = Proto.proto_util.readUInt(msdata);
		    }

		    /// <summary>
		    /// Must stay the exact mirror of read. If the two calls were swapped here, read would
		    /// take the first byte of val as type and misalign everything after it.
		    /// </summary>
		    public void write(System.IO.MemoryStream msdata)
		    {
		        Proto.proto_util.writeUByte(msdata, this.type);
		        Proto.proto_util.writeUInt(msdata, this.val);
		    }
		    /// <summary>
		    /// Appends to p rather than replacing its contents, so entries already in the list are
		    /// kept and the decoded ones follow them. The count is read as a signed short, so a
		    /// count of zero or a negative count runs the loop no times.
		    /// </summary>
		    public static void readLoop(System.IO.MemoryStream msdata, List<PGuildWarRecordUpdate> p)
		    {
		        int num = Proto.proto_util.readShort(msdata);
		        for (int i = 0; i < num; i++)
		        {
		            PGuildWarRecordUpdate temp = new PGuildWarRecordUpdate();
		            temp.read(msdata);
		            p.Add(temp);
		        }
		    }

		    public static void writeLoop(System.IO.MemoryStream msdata, List<PGuildWarRecordUpdate> p)
		    {
		        // The cast keeps only the low 16 bits of the count. With 40000 entries it writes
		        // -25536, and readLoop then reads none of them, so a list must hold at most 32767
		        // entries to survive a round trip.
		        Proto.proto_util.writeShort(msdata, (short)p.Count);
		        foreach (PGuildWarRecordUpdate v in p)
		        {
		            v.write(msdata);
		        }
		    }

		    /// <summary>
		    /// MemberwiseClone copies each field value, and both fields here are value types, so
		    /// the copy and the original change independently.
		    /// </summary>
		    public PGuildWarRecordUpdate ShallowCopy()
		    {
		        return (PGuildWarRecordUpdate)this.MemberwiseClone();
		    }

		    public PGuildWarRecordUpdate DeepCopy()
		    {
		        // Copies by serializing into a fresh stream and decoding from it, so the result is
		        // only as complete as the agreement between read and write.
		        System.IO.MemoryStream msdata = new System.IO.MemoryStream();
		        this.write(msdata);
		        // Rewinding is required because write leaves the position at the end of the data,
		        // and read would otherwise start where no bytes remain.
		        msdata.Position = 0;
		        PGuildWarRecordUpdate v = new PGuildWarRecordUpdate();
		        v.read(msdata);
		        return v;
		    }
		}
    /// <summary>
    /// Rank row of four fields in the order pos, id, name, score. Here id is an unsigned 64-bit
    /// value, and the string sits between id and score.
    /// </summary>
    [System.Serializable]
		public class PGuildWarRoleRank
		{
		    public byte pos;
		    public ulong id;
		    /// <summary>
		    /// Starts as an empty string, so a newly built row has a non-null name to pass to
		    /// write.
		    /// </summary>
		    public string name = string.Empty;
		    public uint score;

		    public PGuildWarRoleRank()
		    {
		    }

		    public void read(System.IO.MemoryStream msdata)
		    {
		        this.pos = Proto.proto_util.readUByte(msdata);
		        this.id = Proto.proto_util.readULong(msdata);
		        // The string is read in the middle of the record, so any length the helper
		        // consumes for it shifts where score begins. Fields after it can only be found by
		        // reading them in order.
		        this.name = Proto.proto_util.readString(msdata);
		        this.score = Proto.proto_util.readUInt(msdata);
		    }

		    /// <summary>
		    /// A field added to this class has to be inserted at the same point here and in read,
		    /// or every later field decodes from the wrong bytes.
		    /// </summary>
		    public void write(System.IO.MemoryStream msdata)
		    {
		        Proto.proto_util.writeUByte(msdata, this.pos);
		        Proto.proto_util.writeULong(msdata, this.id);
		        Proto.proto_util.writeString(msdata, this.name);
		        Proto.proto_util.writeUInt(msdata, this.score);
		    }

		    public static void readLoop(System.IO.MemoryStream msdata, List<PGuildWarRoleRank> p)
		    {
		        // The count comes first in the stream, before any row, and sets how many full rows
		        // are decoded.
		        int num = Proto.proto_util.readShort(msdata);
		        for (int i = 0; i < num; i++)
		        {
		            PGuildWarRoleRank temp = new PGuildWarRoleRank();
		            temp.read(msdata);
		            p.Add(temp);
		        }
		    }

		    public static void writeLoop(System.IO.MemoryStream msdata, List<PGuildWarRoleRank> p)
		    {
		        Proto.proto_util.writeShort(msdata, (short)p.Count);
		        foreach (PGuildWarRoleRank v in p)
		        {
		            v.write(msdata);
		        }
		    }

		    /// <summary>
		    /// The clone refers to the same name string. Strings are immutable in .NET, so
		    /// assigning a new name to one copy replaces its reference and leaves the other copy
		    /// unchanged.
		    /// </summary>
		    public PGuildWarRoleRank ShallowCopy()
		    {
		        return (PGuildWarRoleRank)this.MemberwiseClone();
		    }

		    public PGuildWarRoleRank DeepCopy()
		    {
		        // The copy gets its name from the helper's readString rather than from this
		        // object's field.
		        System.IO.MemoryStream msdata = new System.IO.MemoryStream();
		        this.write(msdata);
		        msdata.Position = 0;
		        PGuildWarRoleRank v = new PGuildWarRoleRank();
		        v.read(msdata);
		        return v;
		    }
		}
    /// <summary>
    /// Score row similar to the role rank row, but with a 32-bit guildId in place of a 64-bit id
    /// and a trailing kill count. The field order is rank, guildId, name, score, kill.
    /// </summary>
    [System.Serializable]
		public class PGuildWarScoreRank
		{
		    public byte rank;
		    public uint guildId;
		    public string name = string.Empty;
		    public uint score;
		    public uint kill;

		    public PGuildWarScoreRank()
		    {
		    }

		    public void read(System.IO.MemoryStream msdata)
		    {
		        // rank is a single byte, so it holds values from 0 to 255.
		        this.rank = Proto.proto_util.readUByte(msdata);
		        this.guildId = Proto.proto_util.readUInt(msdata);
		        this.name = Proto.proto_util.readString(msdata);
		        this.score = Proto.proto_util.readUInt(msdata);
		        this.kill = Proto.proto_util.readUInt(msdata);
		    }

		    public void write(System.IO.MemoryStream msdata)
		    {
		        // score and kill are written last. A reader built for the older four-field layout
		        // would stop before kill and leave those bytes for the next record.
		        Proto.proto_util.writeUByte(msdata, this.rank);
		        Proto.proto_util.writeUInt(msdata, this.guildId);
		        Proto.proto_util.writeString(msdata, this.name);
		        Proto.proto_util.writeUInt(msdata, this.score);
		        Proto.proto_util.writeUInt(msdata, this.kill);
		    }

		    public static void readLoop(System.IO.MemoryStream msdata, List<PGuildWarScoreRank> p)
		    {
		        // Rows are appended in stream order, so the list order matches whatever order the
		        // writer used.
		        int num = Proto.proto_util.readShort(msdata);
		        for (int i = 0; i < num; i++)
		        {
		            PGuildWarScoreRank temp = new PGuildWarScoreRank();
		            temp.read(msdata);
		            p.Add(temp);
		        }
		    }

		    public static void writeLoop(System.IO.MemoryStream msdata, List<PGuildWarScoreRank> p)
		    {
		        // Has the same 32767-entry limit as the other writeLoop methods because the count
		        // is cast to short.
		        Proto.proto_util.writeShort(msdata, (short)p.Count);
		        foreach (PGuildWarScoreRank v in p)
		        {
		            v.write(msdata);
		        }
		    }

		    public PGuildWarScoreRank ShallowCopy()
		    {
		        return (PGuildWarScoreRank)this.MemberwiseClone();
		    }

		    public PGuildWarScoreRank DeepCopy()
		    {
		        System.IO.MemoryStream msdata = new System.IO.MemoryStream();
		        this.write(msdata);
		        msdata.Position = 0;
		        PGuildWarScoreRank v = new PGuildWarScoreRank();
		        v.read(msdata);
		        return v;
		    }
		}
    /// <summary>
    /// Team entry with a 32-bit teamId, a 64-bit leaderId, a name, and four single-byte fields lvl,
    /// job, num and max. Each of those four holds 0 to 255 and is written as one byte.
    /// </summary>
    [System.Serializable]
		public class PGuildWarTeamInfo
		{
		    public uint teamId;
		    public ulong leaderId;
		    public string name = string.Empty;
		    public byte lvl;
		    public byte job;
		    public byte num;
		    public byte max;

		    public PGuildWarTeamInfo()
		    {
		    }

		    public void read(System.IO.MemoryStream msdata)
		    {
		        // teamId and leaderId differ in width (uint against ulong), so the reader has to
		        // use readUInt for the first and readULong for the second.
		        this.teamId = Proto.proto_util.readUInt(msdata);
		        this.leaderId = Proto.proto_util.readULong(msdata);
		        this.name = Proto.proto_util.readString(msdata);
		        this.lvl = Proto.proto_util.readUByte(msdata);
		        this.job = Proto.proto_util.readUByte(msdata);
		        this.num = Proto.proto_util.readUByte(msdata);
		        this.max = Proto.proto_util.readUByte(msdata);
		    }

		    public void write(System.IO.MemoryStream msdata)
		    {
		        Proto.proto_util.writeUInt(msdata, this.teamId);
		        Proto.proto_util.writeULong(msdata, this.leaderId);
		        Proto.proto_util.writeString(msdata, this.name);
		        Proto.proto_util.writeUByte(msdata, this.lvl);
		        Proto.proto_util.writeUByte(msdata, this.job);
		        Proto.proto_util.writeUByte(msdata, this.num);
		        Proto.proto_util.writeUByte(msdata, this.max);
		    }

		    public static void readLoop(System.IO.MemoryStream msdata, List<PGuildWarTeamInfo> p)
		    {
		        // This local num is the list count. It is unrelated to the num field, which a
		        // static method could only reach through an instance such as temp.
		        int num = Proto.proto_util.readShort(msdata);
		        for (int i = 0; i < num; i++)
		        {
		            PGuildWarTeamInfo temp = new PGuildWarTeamInfo();
		            temp.read(msdata);
		            p.Add(temp);
		        }
		    }

		    public static void writeLoop(System.IO.MemoryStream msdata, List<PGuildWarTeamInfo> p)
		    {
		        Proto.proto_util.writeShort(msdata, (short)p.Count);
		        foreach (PGuildWarTeamInfo v in p)
		        {
		            v.write(msdata);
		        }
		    }

		    /// <summary>
		    /// All fields except name are value types. The clone shares only the immutable name
		    /// string, so it behaves as an independent copy.
		    /// </summary>
		    public PGuildWarTeamInfo ShallowCopy()
		    {
		        return (PGuildWarTeamInfo)this.MemberwiseClone();
		    }

		    public PGuildWarTeamInfo DeepCopy()
		    {
		        // The scratch stream exists only for this copy and is not reused.
		        System.IO.MemoryStream msdata = new System.IO.MemoryStream();
		        this.write(msdata);
		        msdata.Position = 0;
		        PGuildWarTeamInfo v = new PGuildWarTeamInfo();
		        v.read(msdata);
		        return v;
		    }
		}
    /// <summary>
    /// Totem ranking row in the order pos, serverId, guildId, guildName, hp. Two 32-bit ids come
    /// before the string.
    /// </summary>
    [System.Serializable]
		public class PGuildWarTotemRank
		{
		    public byte pos;
		    public uint serverId;
		    public uint guildId;
		    public string guildName = string.Empty;
		    public uint hp;

		    public PGuildWarTotemRank()
		    {
		    }

		    public void read(System.IO.MemoryStream msdata)
		    {
		        this.pos = Proto.proto_util.readUByte(msdata);
		        // serverId and guildId are both uint and sit side by side. Swapping them in read
		        // alone would still decode without error but would exchange the two values, so
		        // their order must match write.
		        this.serverId = Proto.proto_util.readUInt(msdata);
		        this.guildId = Proto.proto_util.readUInt(msdata);
		        this.guildName = Proto.proto_util.readString(msdata);
		        this.hp = Proto.proto_util.readUInt(msdata);
		    }

		    public void write(System.IO.MemoryStream msdata)
		    {
		        Proto.proto_util.writeUByte(msdata, this.pos);
		        Proto.proto_util.writeUInt(msdata, this.serverId);
		        Proto.proto_util.writeUInt(msdata, this.guildId);
		        Proto.proto_util.writeString(msdata, this.guildName);
		        // hp is the last field and is a 32-bit unsigned value, so it ranges from 0 to
		        // 4294967295.
		        Proto.proto_util.writeUInt(msdata, this.hp);
		    }

		    public static void readLoop(System.IO.MemoryStream msdata, List<PGuildWarTotemRank> p)
		    {
		        // Each row is rebuilt from a fresh object, so no field carries over from an
		        // earlier row.
		        int num = Proto.proto_util.readShort(msdata);
		        for (int i = 0; i < num; i++)
		        {
		            PGuildWarTotemRank temp = new PGuildWarTotemRank();
		            temp.read(msdata);
		            p.Add(temp);
		        }
		    }

		    public static void writeLoop(System.IO.MemoryStream msdata, List<PGuildWarTotemRank> p)
		    {
		        Proto.proto_util.writeShort(msdata, (short)p.Count);
		        foreach (PGuildWarTotemRank v in p)
		        {
		            v.write(msdata);
		        }
		    }

		    public PGuildWarTotemRank ShallowCopy()
		    {
		        return (PGuildWarTotemRank)this.MemberwiseClone();
		    }

		    /// <summary>
		    /// The copy is rebuilt from its own serialized bytes, so it holds the same values as
		    /// this row but is a separate object.
		    /// </summary>
		    public PGuildWarTotemRank DeepCopy()
		    {
		        System.IO.MemoryStream msdata = new System.IO.MemoryStream();
		        this.write(msdata);
		        msdata.Position = 0;
		        PGuildWarTotemRank v = new PGuildWarTotemRank();
		        v.read(msdata);
		        return v;
		    }
		}
    /// <summary>
    /// Pairing record with three leading bytes, type, posMin and posMax, followed by two guild id
    /// and name pairs. Each id comes directly before its name.
    /// </summary>
    [System.Serializable]
		public class PGuildWarVsInfo
		{
		    public byte type;
		    public byte posMin;
		    public byte posMax;
		    public uint guildIdA;
		    /// <summary>
		    /// Both names start empty, so a record with only one side filled in still has a
		    /// non-null string to write for the other.
		    /// </summary>
		    public string guildNameA = string.Empty;
		    public uint guildIdB;
		    public string guildNameB = string.Empty;

		    public PGuildWarVsInfo()
		    {
		    }

		    public void read(System.IO.MemoryStream msdata)
		    {
		        this.type = Proto.proto_util.readUByte(msdata);
		        this.posMin = Proto.proto_util.readUByte(msdata);
		        this.posMax = Proto.proto_util.readUByte(msdata);
		        // The A pair is read fully, id then name, before the B pair. Reading both ids
		        // first would treat B's id bytes as the start of A's name.
		        this.guildIdA = Proto.proto_util.readUInt(msdata);
		        this.guildNameA = Proto.proto_util.readString(msdata);
		        this.guildIdB = Proto.proto_util.readUInt(msdata);
		        this.guildNameB = Proto.proto_util.readString(msdata);
		    }

		    public void write(System.IO.MemoryStream msdata)
		    {
		        Proto.proto_util.writeUByte(msdata, this.type);
		        Proto.proto_util.writeUByte(msdata, this.posMin);
		        Proto.proto_util.writeUByte(msdata, this.posMax);
		        // Mirrors read: A's id and name, then B's id and name.
		        Proto.proto_util.writeUInt(msdata, this.guildIdA);
		        Proto.proto_util.writeString(msdata, this.guildNameA);
		        Proto.proto_util.writeUInt(msdata, this.guildIdB);
		        Proto.proto_util.writeString(msdata, this.guildNameB);
		    }

		    public static void readLoop(System.IO.MemoryStream msdata, List<PGuildWarVsInfo> p)
		    {
		        // Has the same append and count behaviour as the other readLoop methods, so clear
		        // the list first if a fresh result is needed.
		        int num = Proto.proto_util.readShort(msdata);
		        for (int i = 0; i < num; i++)
		        {
		            PGuildWarVsInfo temp = new PGuildWarVsInfo();
		            temp.read(msdata);
		            p.Add(temp);
		        }
		    }

		    public static void writeLoop(System.IO.MemoryStream msdata, List<PGuildWarVsInfo> p)
		    {
		        Proto.proto_util.writeShort(msdata, (short)p.Count);
		        foreach (PGuildWarVsInfo v in p)
		        {
		            v.write(msdata);
		        }
		    }

		    /// <summary>
		    /// Both guild names are shared with the clone as immutable strings. All other fields
		    /// are copied by value.
		    /// </summary>
		    public PGuildWarVsInfo ShallowCopy()
		    {
		        return (PGuildWarVsInfo)this.MemberwiseClone();
		    }

		    public PGuildWarVsInfo DeepCopy()
		    {
		        System.IO.MemoryStream msdata = new System.IO.MemoryStream();
		        this.write(msdata);
		        msdata.Position = 0;
		        PGuildWarVsInfo v = new PGuildWarVsInfo();
		        v.read(msdata);
		        return v;
		    }
		}
    /// <summary>
    /// Helper entry with a 64-bit roleId, a name, a byte resId, a 16-bit lvl and a byte star.
    /// </summary>
    [System.Serializable]
		public class PHelpRes
		{
		    public ulong roleId;
		    public string name = string.Empty;
		    public byte resId;
		    /// <summary>
		    /// lvl is a ushort here, written and read with the UShort helpers, so it ranges from 0
		    /// to 65535. This differs from the byte-sized lvl in the team entry.
		    /// </summary>
		    public ushort lvl;
		    public byte star;

		    public PHelpRes()
		    {
		    }

		    public void read(System.IO.MemoryStream msdata)
		    {
		        this.roleId = Proto.proto_util.readULong(msdata);
		        this.name = Proto.proto_util.readString(msdata);
		        this.resId = Proto.proto_util.readUByte(msdata);
		        // Using readUByte here instead would consume one byte too few and shift star onto
		        // the second byte of lvl.
		        this.lvl = Proto.proto_util.readUShort(msdata);
		        this.star = Proto.proto_util.readUByte(msdata);
		    }

		    public void write(System.IO.MemoryStream msdata)
		    {
		        Proto.proto_util.writeULong(msdata, this.roleId);
		        Proto.proto_util.writeString(msdata, this.name);
		        Proto.proto_util.writeUByte(msdata, this.resId);
		        Proto.proto_util.writeUShort(msdata, this.lvl);
		        Proto.proto_util.writeUByte(msdata, this.star);
		    }

		    public static void readLoop(System.IO.MemoryStream msdata, List<PHelpRes> p)
		    {
		        // A count of 3 leads to three calls to read, each starting where the previous
		        // record ended.
		        int num = Proto.proto_util.readShort(msdata);
		        for (int i = 0; i < num; i++)
		        {
		            PHelpRes temp = new PHelpRes();
		            temp.read(msdata);
		            p.Add(temp);
		        }
		    }

		    public static void writeLoop(System.IO.MemoryStream msdata, List<PHelpRes> p)
		    {
		        Proto.proto_util.writeShort(msdata, (short)p.Count);
		        foreach (PHelpRes v in p)
		        {
		            v.write(msdata);
		        }
		    }

		    public PHelpRes ShallowCopy()
		    {
		        return (PHelpRes)this.MemberwiseClone();
		    }

		    /// <summary>
		    /// Going through write and read gives a copy that matches exactly what the stream would
		    /// carry.
		    /// </summary>
		    public PHelpRes DeepCopy()
		    {
		        System.IO.MemoryStream msdata = new System.IO.MemoryStream();
		        this.write(msdata);
		        msdata.Position = 0;
		        PHelpRes v = new PHelpRes();
		        v.read(msdata);
		        return v;
		    }
		}
    /// <summary>
    /// Treasure help entry: a 32-bit id, three single-byte fields treaId, type and star, a 64-bit
    /// roleId, roleName, a 64-bit helpId, and a 32-bit remainTime.
    /// </summary>
    [System.Serializable]
		public class PHelpTreasure
		{
		    public uint id;
		    public byte treaId;
		    public byte type;
		    public byte star;
		    public ulong roleId;
		    public string roleName = string.Empty;
		    public ulong helpId;
		    public uint remainTime;

		    public PHelpTreasure()
		    {
		    }

		    public void read(System.IO.MemoryStream msdata)
		    {
		        // id is a 32-bit value while roleId and helpId are 64-bit, so each must be paired
		        // with the matching UInt or ULong helper.
		        this.id = Proto.proto_util.readUInt(msdata);
		        this.treaId = Proto.proto_util.readUByte(msdata);
		        this.type = Proto.proto_util.readUByte(msdata);
		        this.star = Proto.proto_util.readUByte(msdata);
		        this.roleId = Proto.proto_util.readULong(msdata);
		        this.roleName = Proto.proto_util.readString(msdata);
		        this.helpId = Proto.proto_util.readULong(msdata);
		        this.remainTime = Proto.proto_util.readUInt(msdata);
		    }

		    public void write(System.IO.MemoryStream msdata)
		    {
		        Proto.proto_util.writeUInt(msdata, this.id);
		        Proto.proto_util.writeUByte(msdata, this.treaId);
		        Proto.proto_util.writeUByte(msdata, this.type);
		        Proto.proto_util.writeUByte(msdata, this.star);
		        Proto.proto_util.writeULong(msdata, this.roleId);
		        // roleName is the only string and splits the two 64-bit ids. helpId and remainTime
		        // are located only by reading past it.
		        Proto.proto_util.writeString(msdata, this.roleName);
		        Proto.proto_util.writeULong(msdata, this.helpId);
		        Proto.proto_util.writeUInt(msdata, this.remainTime);
		    }

		    public static void readLoop(System.IO.MemoryStream msdata, List<PHelpTreasure> p)
		    {
		        // Records are read one after another from the same stream, so a failed read stops
		        // the loop and leaves the list with the records added before the failure.
		        int num = Proto.proto_util.readShort(msdata);
		        for (int i = 0; i < num; i++)
		        {
		            PHelpTreasure temp = new PHelpTreasure();
		            temp.read(msdata);
		            p.Add(temp);
		        }
		    }

		    public static void writeLoop(System.IO.MemoryStream msdata, List<PHelpTreasure> p)
		    {
		        Proto.proto_util.writeShort(msdata, (short)p.Count);
		        foreach (PHelpTreasure v in p)
		        {
		            v.write(msdata);
		        }
		    }

		    /// <summary>
		    /// Every field but roleName is a value type, and roleName is an immutable string, so
		    /// the clone can be changed without touching the original.
		    /// </summary>
		    public PHelpTreasure ShallowCopy()
		    {
		        return (PHelpTreasure)this.MemberwiseClone();
		    }

		    public PHelpTreasure DeepCopy()
		    {
		        System.IO.MemoryStream msdata = new System.IO.MemoryStream();
		        this.write(msdata);
		        msdata.Position = 0;
		        PHelpTreasure v = new PHelpTreasure();
		        v.read(msdata);
		        return v;
		    }
		}
    /// <summary>
    /// The largest record in this group, with thirteen fields: pos, userid, name, job, lvl, sex,
    /// fightpoint, weapon, fashion, wing, wingAwakeLevel, weaponStar, fashionStar.
    /// </summary>
    [System.Serializable]
		public class PHeroes
		{
		    /// <summary>
		    /// pos is a ushort here, read with readUShort, unlike the byte-sized pos in the rank
		    /// rows.
		    /// </summary>
		    public ushort pos;
		    public ulong userid;
		    public string name = string.Empty;
		    public byte job;
		    public ushort lvl;
		    public byte sex;
		    /// <summary>
		    /// fightpoint is a 64-bit unsigned value, unlike the 32-bit score fields in the rank
		    /// rows.
		    /// </summary>
		    public ulong fightpoint;
		    public uint weapon;
		    public uint fashion;
		    public uint wing;
		    public byte wingAwakeLevel;
		    public byte weaponStar;
		    public byte fashionStar;

		    public PHeroes()
		    {
		    }

		    public void read(System.IO.MemoryStream msdata)
		    {
		        // The read order has to follow the write order one to one. With thirteen fields,
		        // one moved line shifts every field after it.
		        this.pos = Proto.proto_util.readUShort(msdata);
		        this.userid = Proto.proto_util.readULong(msdata);
		        this.name = Proto.proto_util.readString(msdata);
		        this.job = Proto.proto_util.readUByte(msdata);
		        this.lvl = Proto.proto_util.readUShort(msdata);
		        this.sex = Proto.proto_util.readUByte(msdata);
		        this.fightpoint = Proto.proto_util.readULong(msdata);
		        this.weapon = Proto.proto_util.readUInt(msdata);
		        this.fashion = Proto.proto_util.readUInt(msdata);
		        this.wing = Proto.proto_util.readUInt(msdata);
		        // The three trailing bytes come after the three 32-bit item fields, and they
		        // appear in this order in both methods.
		        this.wingAwakeLevel = Proto.proto_util.readUByte(msdata);
		        this.weaponStar = Proto.proto_util.readUByte(msdata);
		        this.fashionStar = Proto.proto_util.readUByte(msdata);
		    }

		    public void write(System.IO.MemoryStream msdata)
		    {
		        Proto.proto_util.writeUShort(msdata, this.pos);
		        Proto.proto_util.writeULong(msdata, this.userid);
		        Proto.proto_util.writeString(msdata, this.name);
		        Proto.proto_util.writeUByte(msdata, this.job);
		        Proto.proto_util.writeUShort(msdata, this.lvl);
		        Proto.proto_util.writeUByte(msdata, this.sex);
		        Proto.proto_util.writeULong(msdata, this.fightpoint);
		        Proto.proto_util.writeUInt(msdata, this.weapon);
		        Proto.proto_util.writeUInt(msdata, this.fashion);
		        Proto.proto_util.writeUInt(msdata, this.wing);
		        Proto.proto_util.writeUByte(msdata, this.wingAwakeLevel);
		        Proto.proto_util.writeUByte(msdata, this.weaponStar);
		        Proto.proto_util.writeUByte(msdata, this.fashionStar);
		    }

		    public static void readLoop(System.IO.MemoryStream msdata, List<PHeroes> p)
		    {
		        // Each hero is decoded into its own new object before being appended, so later
		        // reads cannot overwrite an earlier entry.
		        int num = Proto.proto_util.readShort(msdata);
		        for (int i = 0; i < num; i++)
		        {
		            PHeroes temp = new PHeroes();
		            temp.read(msdata);
		            p.Add(temp);
		        }
		    }

		    public static void writeLoop(System.IO.MemoryStream msdata, List<PHeroes> p)
		    {
		        Proto.proto_util.writeShort(msdata, (short)p.Count);
		        foreach (PHeroes v in p)
		        {
		            v.write(msdata);
		        }
		    }

		    public PHeroes ShallowCopy()
		    {
		        return (PHeroes)this.MemberwiseClone();
		    }

		    /// <summary>
		    /// The copy's name comes from the helper's readString, and every other field is copied
		    /// back through the stream.
		    /// </summary>
		    public PHeroes DeepCopy()
		    {
		        System.IO.MemoryStream msdata = new System.IO.MemoryStream();
		        this.write(msdata);
		        msdata.Position = 0;
		        PHeroes v = new PHeroes();
		        v.read(msdata);
		        return v;
		    }
		}
    /// <summary>
    /// Damage record with three 64-bit fields (id, hurt, actorId) interleaved with narrower ones.
    /// The order is id, petId, type, hurt, actorType, actorId, skillId, missTimes, hurtType.
    /// </summary>
    [System.Serializable]
		public class PHurt
		{
		    public ulong id;
		    public uint petId;
		    public byte type;
		    /// <summary>
		    /// hurt is an unsigned 64-bit value, so it cannot hold a negative amount.
		    /// </summary>
		    public ulong hurt;
		    public byte actorType;
		    public ulong actorId;
		    public uint skillId;
		    public byte missTimes;
		    public byte hurtType;

		    public PHurt()
		    {
		    }

		    public void read(System.IO.MemoryStream msdata)
		    {
		        this.id = Proto.proto_util.readULong(msdata);
		        this.petId = Proto.proto_util.readUInt(msdata);
		        this.type = Proto.proto_util.readUByte(msdata);
		        // hurt follows the byte type and is read with readULong. A width mismatch here
		        // would misplace actorType and every field after it.
		        this.hurt = Proto.proto_util.readULong(msdata);
		        this.actorType = Proto.proto_util.readUByte(msdata);
		        this.actorId = Proto.proto_util.readULong(msdata);
		        this.skillId = Proto.proto_util.readUInt(msdata);
		        this.missTimes = Proto.proto_util.readUByte(msdata);
		        this.hurtType = Proto.proto_util.readUByte(msdata);
		    }

		    public void write(System.IO.MemoryStream msdata)
		    {
		        Proto.proto_util.writeULong(msdata, this.id);
		        Proto.proto_util.writeUInt(msdata, this.petId);
		        Proto.proto_util.writeUByte(msdata, this.type);
		        Proto.proto_util.writeULong(msdata, this.hurt);
		        Proto.proto_util.writeUByte(msdata, this.actorType);
		        Proto.proto_util.writeULong(msdata, this.actorId);
		        Proto.proto_util.writeUInt(msdata, this.skillId);
		        Proto.proto_util.writeUByte(msdata, this.missTimes);
		        Proto.proto_util.writeUByte(msdata, this.hurtType);
		    }

		    public static void readLoop(System.IO.MemoryStream msdata, List<PHurt> p)
		    {
		        // Records are appended in the order they appear in the stream.
		        int num = Proto.proto_util.readShort(msdata);
		        for (int i = 0; i < num; i++)
		        {
		            PHurt temp = new PHurt();
		            temp.read(msdata);
		            p.Add(temp);
		        }
		    }

		    public static void writeLoop(System.IO.MemoryStream msdata, List<PHurt> p)
		    {
		        Proto.proto_util.writeShort(msdata, (short)p.Count);
		        foreach (PHurt v in p)
		        {
		            v.write(msdata);
		        }
		    }

		    /// <summary>
		    /// All nine fields are value types, so the clone is fully independent of the original.
		    /// </summary>
		    public PHurt ShallowCopy()
		    {
		        return (PHurt)this.MemberwiseClone();
		    }

		    public PHurt DeepCopy()
		    {
		        System.IO.MemoryStream msdata = new System.IO.MemoryStream();
		        this.write(msdata);
		        msdata.Position = 0;
		        PHurt v = new PHurt();
		        v.read(msdata);
		        return v;
		    }
		}
    /// <summary>
    /// Wrapper around a list of unsigned 32-bit values. read and write hand the whole list to the
    /// readLoopUInt and writeLoopUInt helpers, so this class adds no layout of its own.
    /// </summary>
    [System.Serializable]
		public class PInt
		{
		    /// <summary>
		    /// Created together with the object, so a new PInt has a list for read to fill and a
		    /// non-null list for write.
		    /// </summary>
		    public List<uint> element = new List<uint>();

		    public PInt()
		    {
		    }

		    public void read(System.IO.MemoryStream msdata)
		    {
		        // Fills the existing element list rather than assigning a new one, so the list
		        // reference held by callers stays the same.
		        Proto.proto_util.readLoopUInt(msdata, element);
		    }

		    public void write(System.IO.MemoryStream msdata)
		    {
		        Proto.proto_util.writeLoopUInt(msdata, element);
		    }

		    /// <summary>
		    /// Each PInt carries its own inner list. The outer short count here says how many such
		    /// lists follow, and each inner list is decoded by read through the helper.
		    /// </summary>
		    public static void readLoop(System.IO.MemoryStream msdata, List<PInt> p)
		    {
		        int num = Proto.proto_util.readShort(msdata);
		        for (int i = 0; i < num; i++)
		        {
		            PInt temp = new PInt();
		            temp.read(msdata);
		            p.Add(temp);
		        }
		    }

		    public static void writeLoop(System.IO.MemoryStream msdata, List<PInt> p)
		    {
		        Proto.proto_util.writeShort(msdata, (short)p.Count);
		        foreach (PInt v in p)
		        {
		            v.write(msdata);
		        }
		    }

		    /// <summary>
		    /// The clone shares the same List instance, so adding to or removing from element on
		    /// one object shows up on the other. Use DeepCopy to get separate lists.
		    /// </summary>
		    public PInt ShallowCopy()
		    {
		        return (PInt)this.MemberwiseClone();
		    }

		    public PInt DeepCopy()
		    {
		        System.IO.MemoryStream msdata = new System.IO.MemoryStream();
		        this.write(msdata);
		        msdata.Position = 0;
		        // The new object starts with an empty element list, so after read it holds only
		        // the values that were serialized.
		        PInt v = new PInt();
		        v.read(msdata);
		        return v;
		    }
		}
    /// <summary>
    /// Small record with two 16-bit fields, id and n, followed by a byte state.
    /// </summary>
    [System.Serializable]
		public class PInvestment
		{
		    public ushort id;
		    public ushort n;
		    public byte state;

		    public PInvestment()
		    {
		    }

		    public void read(System.IO.MemoryStream msdata)
		    {
		        // id and n are both ushort, each ranging from 0 to 65535, and share the same
		        // helper, so their order is the only thing that separates them in the stream.
		        this.id = Proto.proto_util.readUShort(msdata);
		        this.n = Proto.proto_util.readUShort(msdata);
		        this.state = Proto.proto_util.readUByte(msdata);
		    }

		    public void write(System.IO.MemoryStream msdata)
		    {
		        Proto.proto_util.writeUShort(msdata, this.id);
		        Proto.proto_util.writeUShort(msdata, this.n);
		        Proto.proto_util.writeUByte(msdata, this.state);
		    }

		    public static void readLoop(System.IO.MemoryStream msdata, List<PInvestment> p)
		    {
		        // Has the same signed-short count as elsewhere, so a zero count leaves p
		        // unchanged.
		        int num = Proto.proto_util.readShort(msdata);
		        for (int i = 0; i < num; i++)
		        {
		            PInvestment temp = new PInvestment();
		            temp.read(msdata);
		            p.Add(temp);
		        }
		    }

		    public static void writeLoop(System.IO.MemoryStream msdata, List<PInvestment> p)
		    {
		        Proto.proto_util.writeShort(msdata, (short)p.Count);
		        foreach (PInvestment v in p)
		        {
		            v.write(msdata);
		        }
		    }

		    /// <summary>
		    /// Holds only value-type fields, so the clone is independent.
		    /// </summary>
		    public PInvestment ShallowCopy()
		    {
		        return (PInvestment)this.MemberwiseClone();
		    }

		    public PInvestment DeepCopy()
		    {
		        System.IO.MemoryStream msdata = new System.IO.MemoryStream();
		        this.write(msdata);
		        msdata.Position = 0;
		        PInvestment v = new PInvestment();
		        v.read(msdata);
		        return v;
		    }
		}
    /// <summary>
    /// Target record with three 32-bit values, targetId, n and sum, followed by a byte state.
    /// </summary>
    [System.Serializable]
		public class PInviteCodeTarget
		{
		    public uint targetId;
		    public uint n;
		    public uint sum;
		    public byte state;

		    public PInviteCodeTarget()
		    {
		    }

		    public void read(System.IO.MemoryStream msdata)
		    {
		        this.targetId = Proto.proto_util.readUInt(msdata);
		        // n and sum are written back to back with the same helper, so exchanging them in
		        // only one of read or write would decode without error but with the two values
		        // swapped.
		        this.n = Proto.proto_util.readUInt(msdata);
		        this.sum = Proto.proto_util.readUInt(msdata);
		        this.state = Proto.proto_util.readUByte(msdata);
		    }

		    public void write(System.IO.MemoryStream msdata)
		    {
		        Proto.proto_util.writeUInt(msdata, this.targetId);
		        Proto.proto_util.writeUInt(msdata, this.n);
		        Proto.proto_util.writeUInt(msdata, this.sum);
		        Proto.proto_util.writeUByte(msdata, this.state);
		    }

		    public static void readLoop(System.IO.MemoryStream msdata, List<PInviteCodeTarget> p)
		    {
		        // Records come back in the order they were written, each one appended after any
		        // entries already in p.
		        int num = Proto.proto_util.readShort(msdata);
		        for (int i = 0; i < num; i++)
		        {
		            PInviteCodeTarget temp = new PInviteCodeTarget();
		            temp.read(msdata);
		            p.Add(temp);
		        }
		    }

		    public static void writeLoop(System.IO.MemoryStream msdata, List<PInviteCodeTarget> p)
		    {
		        Proto.proto_util.writeShort(msdata, (short)p.Count);
		        foreach (PInviteCodeTarget v in p)
		        {
		            v.write(msdata);
		        }
		    }

		    public PInviteCodeTarget ShallowCopy()
		    {
		        return (PInviteCodeTarget)this.MemberwiseClone();
		    }

		    /// <summary>
		    /// This object is unchanged by the copy, since write only reads its fields.
		    /// </summary>
		    public PInviteCodeTarget DeepCopy()
		    {
		        System.IO.MemoryStream msdata = new System.IO.MemoryStream();
		        this.write(msdata);
		        msdata.Position = 0;
		        PInviteCodeTarget v = new PInviteCodeTarget();
		        v.read(msdata);
		        return v;
		    }
		}
    /// <summary>
    /// Keyed entry made of a single byte key followed by a list of unsigned 64-bit values.
    /// </summary>
    [System.Serializable]
		public class PItem
		{
		    public byte key;
		    /// <summary>
		    /// Initialized so a new PItem has a list ready for read to fill and for write to
		    /// serialize.
		    /// </summary>
		    public List<ulong> value = new List<ulong>();

		    public PItem()
		    {
		    }

		    public void read(System.IO.MemoryStream msdata)
		    {
		        this.key = Proto.proto_util.readUByte(msdata);
		        // key must be read before the list, matching write, because the list helper starts
		        // from wherever key leaves the stream.
		        Proto.proto_util.readLoopULong(msdata, value);
		    }

		    public void write(System.IO.MemoryStream msdata)
		    {
		        Proto.proto_util.writeUByte(msdata, this.key);
		        Proto.proto_util.writeLoopULong(msdata, value);
		    }

		    public static void readLoop(System.IO.MemoryStream msdata, List<PItem> p)
		    {
		        // The outer count gives the number of PItem entries. Each entry's value list is
		        // then decoded by read through readLoopULong, nested inside this loop.
		        int num = Proto.proto_util.readShort(msdata);
		        for (int i = 0; i < num; i++)
		        {
		            PItem temp = new PItem();
		            temp.read(msdata);
		            p.Add(temp);
		        }
		    }

		    public static void writeLoop(System.IO.MemoryStream msdata, List<PItem> p)
		    {
		        Proto.proto_util.writeShort(msdata, (short)p.Count);
		        foreach (PItem v in p)
		        {
		            v.write(msdata);
		        }
		    }

		    /// <summary>
		    /// The clone shares the value list with the original, so changes made through one are
		    /// seen by the other, while key is copied by value.
		    /// </summary>
		    public PItem ShallowCopy()
		    {
		        return (PItem)this.MemberwiseClone();
		    }

		    public PItem DeepCopy()
		    {
		        // DeepCopy gives the copy its own value list, rebuilt from the bytes written here.
		        System.IO.MemoryStream msdata = new System.IO.MemoryStream();
		        this.write(msdata);
		        msdata.Position = 0;
		        PItem v = new PItem();
		        v.read(msdata);
		        return v;
		    }
		}


}
