/*
 * Holds one posted message: an id, the author's role id, name, job, level and vip byte, a time and
 * the message text. All eight fields are encoded positionally in declaration order by write and
 * decoded in that order by read. There are no lists, so the only count prefix is the one readLoop
 * and writeLoop put before a list of messages. DeepCopy round-trips through a MemoryStream.
 */
using System.Collections.Generic;
using System.IO;
using System;

using Proto;

namespace PCustomDataType {
	[Serializable]
	public class PZoneMessage
	{
		//protocol define variable
		public uint	id;	//自增长ID
		public ulong roleId;	//角色ID
		public string name = string.Empty;	//角色名
		public byte	job;	//职业
		public ushort lvl;	//等级
		public byte	vip;	//vip等级
		public uint	time;	//时间
		/// <summary>
		/// Defaults to string.Empty, like name, so a new instance can be written without null
		/// strings.
		/// </summary>
		public string message = string.Empty;	//留言信息

		public PZoneMessage()
		{
		} 

		//read struct from stream
		public void read(MemoryStream msdata)
		{
			id = proto_util.readUInt(msdata);
			roleId = proto_util.readULong(msdata);
			name = proto_util.readString(msdata);
			job = proto_util.readUByte(msdata);
			// lvl is read as a ushort between two byte fields; keeping the widths matched with
			// write keeps vip, time and message aligned.
			lvl = proto_util.readUShort(msdata);
			vip = proto_util.readUByte(msdata);
			time = proto_util.readUInt(msdata);
			message = proto_util.readString(msdata);
		}

		//write struct to stream
		public void write(MemoryStream msdata)
		{
			proto_util.writeUInt(msdata, id);
			proto_util.writeULong(msdata, roleId);
			proto_util.writeString(msdata, name);
			proto_util.writeUByte(msdata, job);
			proto_util.writeUShort(msdata, lvl);
			proto_util.writeUByte(msdata, vip);
			proto_util.writeUInt(msdata, time);
			proto_util.writeString(msdata, message);
		}

		//read list from stream
		public static void readLoop(MemoryStream msdata, List<PZoneMessage> p)
		{
			// A zero or negative count reads nothing; each decoded message is appended after those
			// already in p.
			short n = proto_util.readShort(msdata);
			for(int i=0; i < n; i++)
			{
				PZoneMessage v = new PZoneMessage();
				v.read(msdata);
				p.Add(v);
			}
		}

		//write list to stream
		public static void writeLoop(MemoryStream msdata, List<PZoneMessage> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PZoneMessage v in p)
				v.write(msdata);
		}

		/// <summary>
		/// Every field is a value type or an immutable string, so the shallow copy is already
		/// independent.
		/// </summary>
		public PZoneMessage ShallowCopy()
        {
            return (PZoneMessage)MemberwiseClone();
        }

		public PZoneMessage DeepCopy()
		{
			MemoryStream stream = new MemoryStream();
			this.write(stream);
			// Rewinds so read starts at the first written byte instead of the end of the stream.
			stream.Position = 0;

			PZoneMessage tt = new PZoneMessage();
			tt.read(stream);
			return tt;
		}

	}

}
