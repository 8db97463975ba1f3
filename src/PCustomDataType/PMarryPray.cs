/*
 * Carries one blessing entry (role id, name, job, level, blessing type, time and online flag),
 * serialized through a MemoryStream with proto_util. readLoop and writeLoop frame a list as a
 * short count then the entries, and DeepCopy round-trips through a scratch stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
	[Serializable]
	public class PMarryPray
	{
		//	id
		public ulong roleId;

		//	名称
		public string name = string.Empty;

		//	职业
		public byte job;

		//	等级
		public ushort level;

		//	祝福类型(1--爱的祝福 2--贵重的礼物 0--没有祝福)
		public byte type;

		//	发起祝福的时间
		public uint time;

		//	在线状态(暂无功能,默认传true)
		public bool isOnline;

		public PMarryPray ()
		{
		}

		/// <summary>
		/// Wire order is roleId, job, level, name, type, time, isOnline. This differs from
		/// declaration order because name follows level, and write must use the same sequence.
		/// </summary>
		public void read (MemoryStream msdata)
		{
			roleId = proto_util.readULong (msdata);
			job = proto_util.readUByte (msdata);
			level = proto_util.readUShort (msdata);
			name = proto_util.readString (msdata);
			type = proto_util.readUByte (msdata);
			time = proto_util.readUInt (msdata);
			isOnline = proto_util.readBool (msdata);
		}

		public void write (MemoryStream msdata)
		{
			proto_util.writeULong (msdata, roleId);
			proto_util.writeUByte (msdata, job);
			proto_util.writeUShort (msdata, level);
			proto_util.writeString (msdata, name);
			proto_util.writeUByte (msdata, type);
			proto_util.writeUInt (msdata, time);
			proto_util.writeBool (msdata, isOnline);
		}

		/// <summary>
		/// Appends to p without clearing it; a count of zero or below adds nothing.
		/// </summary>
		public static void readLoop (MemoryStream msdata, List<PMarryPray> p)
		{
			int count = proto_util.readShort (msdata);
			for (int i = 0; i < count; i ++) {
				PMarryPray lp = new PMarryPray ();
				lp.read (msdata);
				p.Add (lp);
			}
		}

		public static void writeLoop (MemoryStream msdata, List<PMarryPray> p)
		{
			proto_util.writeShort (msdata, (short)p.Count);
			foreach (PMarryPray i in p) {
				i.write (msdata);
			}
		}

		public PMarryPray ShallowCopy ()
		{
			return (PMarryPray)MemberwiseClone ();
		}

		public PMarryPray DeepCopy ()
		{
			MemoryStream ms = new MemoryStream ();
			write (ms);
			ms.Position = 0;
			PMarryPray copy = new PMarryPray ();
			copy.read (ms);
			return copy;
		}
	}
}
