/*
 * Records a role name together with an item number and a count, serialized in that order through
 * proto_util. readLoop and writeLoop move lists of log entries behind a short count, and DeepCopy
 * clones by a write-then-read round trip.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType
{
	[Serializable]
	public class PDivineLog
	{
		// 角色名
		public String roleName = string.Empty;
		// 物品编号
		public UInt32 goodsId;
		// 数量
		public UInt32 num;

		public PDivineLog()
		{
		}

		public void read(MemoryStream msdata)
		{
			// The name string comes first on the wire, ahead of the two numbers, in both read and
			// write, so its read must consume exactly what writeString produced for goodsId to
			// line up.
			roleName = proto_util.readString(msdata);
			goodsId = proto_util.readUInt(msdata);
			num = proto_util.readUInt(msdata);
		}

		public void write(MemoryStream msdata)
		{
			proto_util.writeString(msdata, roleName);
			proto_util.writeUInt(msdata, goodsId);
			proto_util.writeUInt(msdata, num);
		}

		public static void readLoop(MemoryStream msdata, List<PDivineLog> p)
		{
			// Appends decoded entries to p without clearing it, so a list being reused keeps its
			// earlier entries.
			int len = proto_util.readShort(msdata);
			for (int i = 0; i < len; i++)
			{
				PDivineLog data = new PDivineLog();
				data.read(msdata);
				p.Add(data);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PDivineLog> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach( PDivineLog v in p)
			{
				v.write(msdata);
			}
		}

		public PDivineLog ShallowCopy()
		{
			return (PDivineLog)base.MemberwiseClone();
		}

		public PDivineLog DeepCopy()
		{
			MemoryStream tmp = new MemoryStream();
			this.write(tmp);
			// Rewinds so read begins at the name string.
			tmp.Position = 0;

			PDivineLog ret = new PDivineLog();
			ret.read(tmp);
			return ret;
		}
	}
}
