/*
 * Holds one role's id, name, job, level, VIP and fight points for the wire. Fields are read and
 * written with proto_util in a fixed order that read and write must keep the same. readLoop and
 * writeLoop put a 16-bit count in front of the list items. DeepCopy uses this same format, writing
 * to a fresh stream and reading it back.
 */
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
	[System.Serializable]
	public class PZoneShake
	{
		public ulong roleId;
		public string name = string.Empty;
		public byte job;
		public ushort lvl;
		public byte vip;
		public ulong fightPoint;
		public PZoneShake() {}

		public void read(MemoryStream msdata)
		{
			this.roleId = proto_util.readULong(msdata);
			this.name = proto_util.readString(msdata);
			this.job = proto_util.readUByte(msdata);
			this.lvl = proto_util.readUShort(msdata);
			this.vip = proto_util.readUByte(msdata);
			this.fightPoint = proto_util.readULong(msdata);
		}
 
		public void write(MemoryStream msdata)
		{
			proto_util.writeULong(msdata, this.roleId);
			proto_util.writeString(msdata, this.name);
			proto_util.writeUByte(msdata, this.job);
			proto_util.writeUShort(msdata, this.lvl);
			proto_util.writeUByte(msdata, this.vip);
			proto_util.writeULong(msdata, this.fightPoint);
		}
 
		public static void readLoop(MemoryStream msdata, List<PZoneShake> p)
		{
			// A negative count reads no items.
			short len = proto_util.readShort(msdata);
			for(int i = 0; i < len; i++)
			{
				PZoneShake info = new PZoneShake();
				info.read(msdata);
				p.Add(info);
			}
		}
 
		public static void writeLoop(MemoryStream msdata, List<PZoneShake> p)
		{
			// Counts above 32767 wrap in the short cast.
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PZoneShake info in p)
			{
				info.write(msdata);
			}
		}
 
		public PZoneShake ShallowCopy()  
		{ 
			// Every field is a value type or an immutable string, so the copy shares nothing that
			// can change.
			return (PZoneShake)this.MemberwiseClone();  
		}
 
		public PZoneShake DeepCopy()  
		{
  			MemoryStream stream1 = new MemoryStream();
   			this.write(stream1);
   			// The stream has to be rewound before reading, or read would start at the end.
   			stream1.Position = 0;
   			PZoneShake info = new PZoneShake();
   			info.read(stream1);
   			return info;
		}
	}
}
