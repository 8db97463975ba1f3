/*
 * Holds one log line of a type byte, a time, a ulong role id and a name. All four are encoded
 * positionally in declaration order. read must take them in the same order write emits them. The
 * loop helpers frame lists with a short count, and DeepCopy round-trips through a MemoryStream.
 */
using System.Collections.Generic;
using System.IO;
using System;

using Proto;

namespace PCustomDataType {
	[Serializable]
	public class PZoneLog
	{
		//protocol define variable
		public byte	type;	//日志类型
		public uint	time;	//日志时间
		public ulong roleId;	//角色ID
		/// <summary>
		/// Defaults to string.Empty so a freshly constructed entry can be written without a null
		/// name.
		/// </summary>
		public string name = string.Empty;	//角色名

		public PZoneLog()
		{
		} 

		//read struct from stream
		public void read(MemoryStream msdata)
		{
			type = proto_util.readUByte(msdata);
			time = proto_util.readUInt(msdata);
			roleId = proto_util.readULong(msdata);
			name = proto_util.readString(msdata);
		}

		//write struct to stream
		public void write(MemoryStream msdata)
		{
			proto_util.writeUByte(msdata, type);
			proto_util.writeUInt(msdata, time);
			proto_util.writeULong(msdata, roleId);
			proto_util.writeString(msdata, name);
		}

		//read list from stream
		public static void readLoop(MemoryStream msdata, List<PZoneLog> p)
		{
			// A zero or negative count reads no entries; decoded entries are appended to p.
			short n = proto_util.readShort(msdata);
			for(int i=0; i < n; i++)
			{
				PZoneLog v = new PZoneLog();
				v.read(msdata);
				p.Add(v);
			}
		}

		//write list to stream
		public static void writeLoop(MemoryStream msdata, List<PZoneLog> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PZoneLog v in p)
				v.write(msdata);
		}

		/// <summary>
		/// The fields are value types or an immutable string, so this copy already shares no
		/// mutable state.
		/// </summary>
		public PZoneLog ShallowCopy()
        {
            return (PZoneLog)MemberwiseClone();
        }

		public PZoneLog DeepCopy()
		{
			MemoryStream stream = new MemoryStream();
			this.write(stream);
			stream.Position = 0;

			PZoneLog tt = new PZoneLog();
			tt.read(stream);
			return tt;
		}
	}
}
