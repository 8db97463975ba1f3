/*
 * Carries one entry of position, mark id and level and serializes it through a MemoryStream with
 * proto_util, with read and write both using the pos, markId, lvl order. readLoop and writeLoop
 * frame a list as a short count then the entries, and DeepCopy round-trips through a scratch
 * stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
	[Serializable]
	public class PMarks
	{
		//	对应位置
		public byte pos;

		//	炼骨id
		public ushort markId;

		//	炼骨等级
		public byte lvl;

		public PMarks ()
		{
		}

		public void read (MemoryStream msdata)
		{
			pos = proto_util.readUByte (msdata);
			markId = proto_util.readUShort (msdata);
			lvl = proto_util.readUByte (msdata);
		}

		public void write (MemoryStream msdata)
		{
			proto_util.writeUByte (msdata, pos);
			proto_util.writeUShort (msdata, markId);
			proto_util.writeUByte (msdata, lvl);
		}

		public static void readLoop (MemoryStream msdata, List<PMarks> p)
		{
			int count = proto_util.readShort (msdata);
			for (int i = 0; i < count; i ++) {
				PMarks lp = new PMarks ();
				lp.read (msdata);
				p.Add (lp);
			}
		}

		public static void writeLoop (MemoryStream msdata, List<PMarks> p)
		{
			proto_util.writeShort (msdata, (short)p.Count);
			foreach (PMarks i in p) {
				i.write (msdata);
			}
		}

		public PMarks ShallowCopy ()
		{
			return (PMarks)MemberwiseClone ();
		}

		/// <summary>
		/// Since every field is a value type, this yields the same result as ShallowCopy.
		/// </summary>
		public PMarks DeepCopy ()
		{
			MemoryStream ms = new MemoryStream ();
			write (ms);
			ms.Position = 0;
			PMarks copy = new PMarks ();
			copy.read (ms);
			return copy;
		}
	}
}
