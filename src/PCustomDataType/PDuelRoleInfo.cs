/*
 * Holds a duel participant's id, job, name, current win streak, fighting power and credit,
 * serialized through proto_util in declaration order. readLoop and writeLoop move lists of
 * participants behind a short count. DeepCopy clones by serializing into a temporary stream and
 * reading the bytes back.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType
{
	[Serializable]
	public class PDuelRoleInfo
	{
		// 角色ID
		public UInt64 id;
		// 职业
		public byte job;
		// 昵称
		public String name = string.Empty;
		// 当前连胜次数
		public UInt16 winSeq;
		// 角色战斗力
		public UInt64 fight;
		// 玩家竞技场积分
		public UInt32 credit;

		public PDuelRoleInfo()
		{
		}

		public void read(MemoryStream msdata)
		{
			id = proto_util.readULong(msdata);
			job = proto_util.readUByte(msdata);
			// The name string sits between fixed-width numbers, so its read must consume exactly
			// what writeString produced for winSeq and the later fields to line up.
			name = proto_util.readString(msdata);
			winSeq = proto_util.readUShort(msdata);
			fight = proto_util.readULong(msdata);
			credit = proto_util.readUInt(msdata);
		}

		public void write(MemoryStream msdata)
		{
			proto_util.writeULong(msdata, id);
			proto_util.writeUByte(msdata, job);
			proto_util.writeString(msdata, name);
			proto_util.writeUShort(msdata, winSeq);
			proto_util.writeULong(msdata, fight);
			proto_util.writeUInt(msdata, credit);
		}

		public static void readLoop(MemoryStream msdata, List<PDuelRoleInfo> p)
		{
			// Reads the short count, then builds and appends that many participants to p; nothing
			// is cleared first.
			int len = proto_util.readShort(msdata);
			for (int i = 0; i < len; i++)
			{
				PDuelRoleInfo data = new PDuelRoleInfo();
				data.read(msdata);
				p.Add(data);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PDuelRoleInfo> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach( PDuelRoleInfo v in p)
			{
				v.write(msdata);
			}
		}

		public PDuelRoleInfo ShallowCopy()
		{
			// The fields are value types and an immutable string, so this memberwise copy gives
			// independent values.
			return (PDuelRoleInfo)base.MemberwiseClone();
		}

		public PDuelRoleInfo DeepCopy()
		{
			MemoryStream tmp = new MemoryStream();
			this.write(tmp);
			// Rewinds so read begins at id.
			tmp.Position = 0;

			PDuelRoleInfo ret = new PDuelRoleInfo();
			ret.read(tmp);
			return ret;
		}
	}
}
