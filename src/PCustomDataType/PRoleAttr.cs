// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace PCustomDataType
{
	/// <summary>
	/// Serializes a record of 23 fields, including a nested PBaseAttr, to and from a MemoryStream.
	/// read calls attr.read between id and job, and write calls attr.write at the same point, so
	/// PBaseAttr's layout becomes part of this record's layout. Any change to either field list
	/// must be made in read and write alike, or every later field is misread.
	/// </summary>
	public class PRoleAttr
	{
		public uint loveId;
		public string loveName = string.Empty;
		public uint id;
		/// <summary>
		/// Built once with the object; read calls attr.read on this existing instance instead of
		/// creating a new one, so the field must stay non-null before read or write runs.
		/// </summary>
		public PCustomDataType.PBaseAttr attr = new PCustomDataType.PBaseAttr();
		public byte job;
		public string customIcon = string.Empty;
		public uint guildId;
		public string guildName = string.Empty;
		public ushort stageLevel;
		public string name = string.Empty;
		public uint weapon;
		public byte weaponStar;
		public uint fashion;
		public byte fashionStar;
		public uint wing;
		public byte wingAwakeLevel;
		public byte vip;
		public ushort level;
		/// <summary>
		/// exp is carried with the uint calls while expFull uses the ulong calls, so changing
		/// either field's type means changing its read and write call together.
		/// </summary>
		public uint exp;
		public ulong expFull;
		public ushort medal;
		public ulong charm;
		public uint loveIntimate;

		/// <summary>
		/// Strings are interleaved with other values (loveName after loveId, guildName after
		/// guildId, name after stageLevel), so each field can only be reached by reading every
		/// field before it.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			loveId = Proto.proto_util.readUInt(msdata);
			loveName = Proto.proto_util.readString(msdata);
			id = Proto.proto_util.readUInt(msdata);
			attr.read(msdata);
			job = Proto.proto_util.readUByte(msdata);
			customIcon = Proto.proto_util.readString(msdata);
			guildId = Proto.proto_util.readUInt(msdata);
			guildName = Proto.proto_util.readString(msdata);
			stageLevel = Proto.proto_util.readUShort(msdata);
			name = Proto.proto_util.readString(msdata);
			weapon = Proto.proto_util.readUInt(msdata);
			weaponStar = Proto.proto_util.readUByte(msdata);
			fashion = Proto.proto_util.readUInt(msdata);
			fashionStar = Proto.proto_util.readUByte(msdata);
			wing = Proto.proto_util.readUInt(msdata);
			wingAwakeLevel = Proto.proto_util.readUByte(msdata);
			vip = Proto.proto_util.readUByte(msdata);
			level = Proto.proto_util.readUShort(msdata);
			exp = Proto.proto_util.readUInt(msdata);
			expFull = Proto.proto_util.readULong(msdata);
			medal = Proto.proto_util.readUShort(msdata);
			charm = Proto.proto_util.readULong(msdata);
			loveIntimate = Proto.proto_util.readUInt(msdata);
		}

		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUInt(msdata, loveId);
			Proto.proto_util.writeString(msdata, loveName);
			Proto.proto_util.writeUInt(msdata, id);
			attr.write(msdata);
			Proto.proto_util.writeUByte(msdata, job);
			Proto.proto_util.writeString(msdata, customIcon);
			Proto.proto_util.writeUInt(msdata, guildId);
			Proto.proto_util.writeString(msdata, guildName);
			Proto.proto_util.writeUShort(msdata, stageLevel);
			Proto.proto_util.writeString(msdata, name);
			Proto.proto_util.writeUInt(msdata, weapon);
			Proto.proto_util.writeUByte(msdata, weaponStar);
			Proto.proto_util.writeUInt(msdata, fashion);
			Proto.proto_util.writeUByte(msdata, fashionStar);
			Proto.proto_util.writeUInt(msdata, wing);
			Proto.proto_util.writeUByte(msdata, wingAwakeLevel);
			Proto.proto_util.writeUByte(msdata, vip);
			Proto.proto_util.writeUShort(msdata, level);
			Proto.proto_util.writeUInt(msdata, exp);
			Proto.proto_util.writeULong(msdata, expFull);
			Proto.proto_util.writeUShort(msdata, medal);
			Proto.proto_util.writeULong(msdata, charm);
			Proto.proto_util.writeUInt(msdata, loveIntimate);
		}

		public static void readLoop(MemoryStream msdata, List<PRoleAttr> p)
		{
			short n = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < n; ++i)
			{
				PRoleAttr tmp = new PRoleAttr();
				tmp.read(msdata);
				p.Add(tmp);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PRoleAttr> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var item in p) item.write(msdata);
		}
	}
}
