/*
 * Carries one guest's role id, name, job, level and entry flag and serializes it through a
 * MemoryStream with proto_util. readLoop and writeLoop frame a list as a short count then the
 * guests, and DeepCopy round-trips through a scratch stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
	[Serializable]
	public class PMarryGuest
	{
		//	id
		public ulong roleId;

		//	名称
		public string name = string.Empty;

		//	职业
		public byte job;

		//	等级
		public ushort level;

		//	是否进入
		public bool isEnter;

		public PMarryGuest ()
		{
		}

		/// <summary>
		/// Wire order is roleId, job, level, name, isEnter, not the declaration order; write must
		/// keep the same sequence.
		/// </summary>
		public void read (MemoryStream msdata)
		{
			roleId = proto_util.readULong (msdata);
			job = proto_util.readUByte (msdata);
			level = proto_util.readUShort (msdata);
			name = proto_util.readString (msdata);
			isEnter = proto_util.readBool (msdata);
		}

		public void write (MemoryStream msdata)
		{
			proto_util.writeULong (msdata, roleId);
			proto_util.writeUByte (msdata, job);
			proto_util.writeUShort (msdata, level);
			proto_util.writeString (msdata, name);
			proto_util.writeBool (msdata, isEnter);
		}

		/// <summary>
		/// Appends to p; a count of zero or below adds nothing.
		/// </summary>
		public static void readLoop (MemoryStream msdata, List<PMarryGuest> p)
		{
			int count = proto_util.readShort (msdata);
			for (int i = 0; i < count; i ++) {
				PMarryGuest lp = new PMarryGuest ();
				lp.read (msdata);
				p.Add (lp);
			}
		}

		public static void writeLoop (MemoryStream msdata, List<PMarryGuest> p)
		{
			proto_util.writeShort (msdata, (short)p.Count);
			foreach (PMarryGuest i in p) {
				i.write (msdata);
			}
		}

		public PMarryGuest ShallowCopy ()
		{
			return (PMarryGuest)MemberwiseClone ();
		}

		public PMarryGuest DeepCopy ()
		{
			MemoryStream ms = new MemoryStream ();
			write (ms);
			ms.Position = 0;
			PMarryGuest copy = new PMarryGuest ();
			copy.read (ms);
			return copy;
		}
	}
}
