/*
 * Carries a member id, name and damage total, and serializes them in that order through a
 * MemoryStream with proto_util. readLoop and writeLoop frame a list as a short count then the
 * members, and DeepCopy round-trips through a scratch stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
	[Serializable]
	public class PMemberDamage
	{
		//	成员编号
		public ulong id;

		//	名称
		public string name = string.Empty;

		//	伤害
		public uint damage;

		public PMemberDamage ()
		{
		}

		public void read (MemoryStream msdata)
		{
			id = proto_util.readULong (msdata);
			name = proto_util.readString (msdata);
			damage = proto_util.readUInt (msdata);
		}

		public void write (MemoryStream msdata)
		{
			proto_util.writeULong (msdata, id);
			proto_util.writeString (msdata, name);
			proto_util.writeUInt (msdata, damage);
		}

		public static void readLoop (MemoryStream msdata, List<PMemberDamage> p)
		{
			int count = proto_util.readShort (msdata);
			for (int i = 0; i < count; i ++) {
				PMemberDamage lp = new PMemberDamage ();
				lp.read (msdata);
				p.Add (lp);
			}
		}

		/// <summary>
		/// Count is cast to short, so only lists of up to 32767 members read back with the same
		/// count.
		/// </summary>
		public static void writeLoop (MemoryStream msdata, List<PMemberDamage> p)
		{
			proto_util.writeShort (msdata, (short)p.Count);
			foreach (PMemberDamage i in p) {
				i.write (msdata);
			}
		}

		public PMemberDamage ShallowCopy ()
		{
			return (PMemberDamage)MemberwiseClone ();
		}

		public PMemberDamage DeepCopy ()
		{
			MemoryStream ms = new MemoryStream ();
			write (ms);
			ms.Position = 0;
			PMemberDamage copy = new PMemberDamage ();
			copy.read (ms);
			return copy;
		}
	}
}
