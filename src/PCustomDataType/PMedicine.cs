/*
 * Carries a medicine's type, level, refining exp, purify level and purify exp, and serializes them
 * through a MemoryStream with proto_util in declaration order. readLoop and writeLoop frame a list
 * as a short count then the entries, and DeepCopy round-trips through a scratch stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
	[Serializable]
	public class PMedicine
	{
		//	丹药类型
		public byte type;

		//	丹药等级
		public ushort lvl;

		//	当前等级的炼制经验
		public uint exp;

		//	提纯等级
		public byte purifyLvl;

		//	当前经验的提纯经验
		public uint purifyExp;

		public PMedicine ()
		{
		}

		public void read (MemoryStream msdata)
		{
			type = proto_util.readUByte (msdata);
			lvl = proto_util.readUShort (msdata);
			exp = proto_util.readUInt (msdata);
			purifyLvl = proto_util.readUByte (msdata);
			purifyExp = proto_util.readUInt (msdata);
		}

		public void write (MemoryStream msdata)
		{
			proto_util.writeUByte (msdata, type);
			proto_util.writeUShort (msdata, lvl);
			proto_util.writeUInt (msdata, exp);
			proto_util.writeUByte (msdata, purifyLvl);
			proto_util.writeUInt (msdata, purifyExp);
		}

		/// <summary>
		/// Appends to p without clearing it; a count of zero or below adds nothing.
		/// </summary>
		public static void readLoop (MemoryStream msdata, List<PMedicine> p)
		{
			int count = proto_util.readShort (msdata);
			for (int i = 0; i < count; i ++) {
				PMedicine lp = new PMedicine ();
				lp.read (msdata);
				p.Add (lp);
			}
		}

		public static void writeLoop (MemoryStream msdata, List<PMedicine> p)
		{
			proto_util.writeShort (msdata, (short)p.Count);
			foreach (PMedicine i in p) {
				i.write (msdata);
			}
		}

		public PMedicine ShallowCopy ()
		{
			return (PMedicine)MemberwiseClone ();
		}

		/// <summary>
		/// Every field is a value type, so this gives the same result as ShallowCopy.
		/// </summary>
		public PMedicine DeepCopy ()
		{
			MemoryStream ms = new MemoryStream ();
			write (ms);
			ms.Position = 0;
			PMedicine copy = new PMedicine ();
			copy.read (ms);
			return copy;
		}
	}
}
