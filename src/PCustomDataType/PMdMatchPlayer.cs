/*
 * Carries a team slot, role id, name and job for one matched player, and serializes them through a
 * MemoryStream with proto_util in declaration order. readLoop and writeLoop frame a list as a
 * short count then the players, and DeepCopy round-trips through a scratch stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
	[Serializable]
	public class PMdMatchPlayer
	{
		//	队伍中玩家的位置
		public byte pos;

		//	角色id
		public ulong roleId;

		//	角色昵称
		public string name = string.Empty;

		//	角色职业
		public byte job;

		public PMdMatchPlayer ()
		{
		}

		public void read (MemoryStream msdata)
		{
			pos = proto_util.readUByte (msdata);
			roleId = proto_util.readULong (msdata);
			name = proto_util.readString (msdata);
			job = proto_util.readUByte (msdata);
		}

		public void write (MemoryStream msdata)
		{
			proto_util.writeUByte (msdata, pos);
			proto_util.writeULong (msdata, roleId);
			proto_util.writeString (msdata, name);
			proto_util.writeUByte (msdata, job);
		}

		/// <summary>
		/// Appends each player to p in stream order; a count of zero or below adds nothing.
		/// </summary>
		public static void readLoop (MemoryStream msdata, List<PMdMatchPlayer> p)
		{
			int count = proto_util.readShort (msdata);
			for (int i = 0; i < count; i ++) {
				PMdMatchPlayer lp = new PMdMatchPlayer ();
				lp.read (msdata);
				p.Add (lp);
			}
		}

		public static void writeLoop (MemoryStream msdata, List<PMdMatchPlayer> p)
		{
			proto_util.writeShort (msdata, (short)p.Count);
			foreach (PMdMatchPlayer i in p) {
				i.write (msdata);
			}
		}

		public PMdMatchPlayer ShallowCopy ()
		{
			return (PMdMatchPlayer)MemberwiseClone ();
		}

		public PMdMatchPlayer DeepCopy ()
		{
			MemoryStream ms = new MemoryStream ();
			write (ms);
			ms.Position = 0;
			PMdMatchPlayer copy = new PMdMatchPlayer ();
			copy.read (ms);
			return copy;
		}
	}
}
