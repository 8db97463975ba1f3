/*
 * Carries one log record of a type code, a uint time and two role id and name pairs, and
 * serializes it through a MemoryStream with proto_util. read and write share the declaration
 * order, so a new field must go at the same place in both. readLoop and writeLoop frame a list as
 * a short count then the records.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
	[Serializable]
	public class PMarryLog
	{
		//	类型(0--求婚 2--拒绝 3--离婚)
		public byte type;

		//	时间(求婚时间)
		public uint time;

		//	角色a的id
		public ulong ridA;

		//	角色a的名字
		public string nameA = string.Empty;

		//	角色b的id
		public ulong ridB;

		//	角色b的名字
		public string nameB = string.Empty;

		public PMarryLog ()
		{
		}

		public void read (MemoryStream msdata)
		{
			type = proto_util.readUByte (msdata);
			time = proto_util.readUInt (msdata);
			ridA = proto_util.readULong (msdata);
			nameA = proto_util.readString (msdata);
			ridB = proto_util.readULong (msdata);
			nameB = proto_util.readString (msdata);
		}

		public void write (MemoryStream msdata)
		{
			proto_util.writeUByte (msdata, type);
			proto_util.writeUInt (msdata, time);
			proto_util.writeULong (msdata, ridA);
			proto_util.writeString (msdata, nameA);
			proto_util.writeULong (msdata, ridB);
			proto_util.writeString (msdata, nameB);
		}

		public static void readLoop (MemoryStream msdata, List<PMarryLog> p)
		{
			int count = proto_util.readShort (msdata);
			for (int i = 0; i < count; i ++) {
				PMarryLog lp = new PMarryLog ();
				lp.read (msdata);
				p.Add (lp);
			}
		}

		/// <summary>
		/// Count is cast to short, so it reads back unchanged only for lists of up to 32767
		/// records.
		/// </summary>
		public static void writeLoop (MemoryStream msdata, List<PMarryLog> p)
		{
			proto_util.writeShort (msdata, (short)p.Count);
			foreach (PMarryLog i in p) {
				i.write (msdata);
			}
		}

		public PMarryLog ShallowCopy ()
		{
			return (PMarryLog)MemberwiseClone ();
		}

		/// <summary>
		/// Rewinding to 0 makes read start at type rather than at the end that write left.
		/// </summary>
		public PMarryLog DeepCopy ()
		{
			MemoryStream ms = new MemoryStream ();
			write (ms);
			ms.Position = 0;
			PMarryLog copy = new PMarryLog ();
			copy.read (ms);
			return copy;
		}
	}
}
