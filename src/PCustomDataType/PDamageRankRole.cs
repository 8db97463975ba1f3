/*
 * Holds one role's entry in a damage ranking and moves it to and from a MemoryStream through
 * proto_util. The wire order is id, totalDamage, vip, name, which differs from the order the
 * fields are declared in, so read and write must keep that same sequence. readLoop and writeLoop
 * frame a list of entries with a short count, and DeepCopy clones by writing into a fresh stream
 * and reading it back.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType
{
	[Serializable]
	public class PDamageRankRole
	{
		// 角色ID
		public UInt64 id;
		// 角色名字
		public String name = string.Empty;
		// 总伤害
		public UInt64 totalDamage;
		// VIP等级
		public byte vip;

		public PDamageRankRole()
		{
		}

		public void read(MemoryStream msdata)
		{
			id = proto_util.readULong(msdata);
			totalDamage = proto_util.readULong(msdata);
			vip = proto_util.readUByte(msdata);
			name = proto_util.readString(msdata);
		}

		public void write(MemoryStream msdata)
		{
			proto_util.writeULong(msdata, id);
			proto_util.writeULong(msdata, totalDamage);
			proto_util.writeUByte(msdata, vip);
			proto_util.writeString(msdata, name);
		}

		/// <summary>
		/// Reads a short count and then that many entries, appending each to p without clearing it;
		/// a count of zero or below runs no iterations and leaves p as it was.
		/// </summary>
		public static void readLoop(MemoryStream msdata, List<PDamageRankRole> p)
		{
			int len = proto_util.readShort(msdata);
			for (int i = 0; i < len; i++)
			{
				PDamageRankRole data = new PDamageRankRole();
				data.read(msdata);
				p.Add(data);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PDamageRankRole> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach( PDamageRankRole v in p)
			{
				v.write(msdata);
			}
		}

		public PDamageRankRole ShallowCopy()
		{
			return (PDamageRankRole)base.MemberwiseClone();
		}

		public PDamageRankRole DeepCopy()
		{
			MemoryStream tmp = new MemoryStream();
			this.write(tmp);
			// write leaves the stream positioned at its end; rewinding to 0 lets read start at the
			// first byte written instead of finding nothing.
			tmp.Position = 0;

			PDamageRankRole ret = new PDamageRankRole();
			ret.read(tmp);
			return ret;
		}
	}
}
