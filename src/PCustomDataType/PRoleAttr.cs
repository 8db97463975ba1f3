// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace PCustomDataType
{
	public class PRoleAttr
	{
		public PCustomDataType.PBaseAttr attr = new PCustomDataType.PBaseAttr();
		public uint id;
		public byte job;
		public string customIcon = string.Empty;
		public uint weapon;
		public byte weaponStar;
		public uint fashion;
		public byte fashionStar;
		public uint wing;
		public byte wingAwakeLevel;

		public void read(MemoryStream msdata)
		{
			attr.read(msdata);
			id = Proto.proto_util.readUInt(msdata);
			job = Proto.proto_util.readUByte(msdata);
			customIcon = Proto.proto_util.readString(msdata);
			weapon = Proto.proto_util.readUInt(msdata);
			weaponStar = Proto.proto_util.readUByte(msdata);
			fashion = Proto.proto_util.readUInt(msdata);
			fashionStar = Proto.proto_util.readUByte(msdata);
			wing = Proto.proto_util.readUInt(msdata);
			wingAwakeLevel = Proto.proto_util.readUByte(msdata);
		}

		public void write(MemoryStream msdata)
		{
			attr.write(msdata);
			Proto.proto_util.writeUInt(msdata, id);
			Proto.proto_util.writeUByte(msdata, job);
			Proto.proto_util.writeString(msdata, customIcon);
			Proto.proto_util.writeUInt(msdata, weapon);
			Proto.proto_util.writeUByte(msdata, weaponStar);
			Proto.proto_util.writeUInt(msdata, fashion);
			Proto.proto_util.writeUByte(msdata, fashionStar);
			Proto.proto_util.writeUInt(msdata, wing);
			Proto.proto_util.writeUByte(msdata, wingAwakeLevel);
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
