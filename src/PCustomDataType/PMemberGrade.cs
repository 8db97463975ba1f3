/*
 * Carries a member id, name, damage total and grade byte, and serializes them in that order
 * through a MemoryStream with proto_util. Its wire layout is that of PMemberDamage followed by one
 * more byte for grade. readLoop and writeLoop frame a list as a short count then the members.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
	[Serializable]
	public class PMemberGrade
	{
		//	成员编号
		public ulong id;

		//	名称
		public string name = string.Empty;

		//	伤害
		public uint damage;

		//	领取状态
		public byte grade;

		public PMemberGrade ()
		{
		}

		public void read (MemoryStream msdata)
		{
			id = proto_util.readULong (msdata);
			name = proto_util.readString (msdata);
			damage = proto_util.readUInt (msdata);
			grade = proto_util.readUByte (msdata);
		}

		public void write (MemoryStream msdata)
		{
			proto_util.writeULong (msdata, id);
			proto_util.writeString (msdata, name);
			proto_util.writeUInt (msdata, damage);
			proto_util.writeUByte (msdata, grade);
		}

		/// <summary>
		/// Appends each member to p; a count of zero or below adds nothing.
		/// </summary>
		public static void readLoop (MemoryStream msdata, List<PMemberGrade> p)
		{
			int count = proto_util.readShort (msdata);
			for (int i = 0; i < count; i ++) {
				PMemberGrade lp = new PMemberGrade ();
				lp.read (msdata);
				p.Add (lp);
			}
		}

		public static void writeLoop (MemoryStream msdata, List<PMemberGrade> p)
		{
			proto_util.writeShort (msdata, (short)p.Count);
			foreach (PMemberGrade i in p) {
				i.write (msdata);
			}
		}

		public PMemberGrade ShallowCopy ()
		{
			return (PMemberGrade)MemberwiseClone ();
		}

		/// <summary>
		/// Rewinding to 0 is needed because write leaves the position at the end of the record.
		/// </summary>
		public PMemberGrade DeepCopy ()
		{
			MemoryStream ms = new MemoryStream ();
			write (ms);
			ms.Position = 0;
			PMemberGrade copy = new PMemberGrade ();
			copy.read (ms);
			return copy;
		}
	}
}
