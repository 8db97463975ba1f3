/*
 * Carries a room id, a ushort countdown time and a state byte, and serializes them in that order
 * through a MemoryStream with proto_util. readLoop and writeLoop frame a list as a short count
 * then the rooms, and DeepCopy round-trips through a scratch stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
	[Serializable]
	public class PMarryRoom
	{
		//	宴会id
		public ushort roomId;

		//	宴会时间(到n秒送入目的场景)
		public ushort time;

		//	状态(1--进入倒计时中 0--静止)
		public byte state;

		public PMarryRoom ()
		{
		}

		public void read (MemoryStream msdata)
		{
			roomId = proto_util.readUShort (msdata);
			time = proto_util.readUShort (msdata);
			state = proto_util.readUByte (msdata);
		}

		public void write (MemoryStream msdata)
		{
			proto_util.writeUShort (msdata, roomId);
			proto_util.writeUShort (msdata, time);
			proto_util.writeUByte (msdata, state);
		}

		public static void readLoop (MemoryStream msdata, List<PMarryRoom> p)
		{
			int count = proto_util.readShort (msdata);
			for (int i = 0; i < count; i ++) {
				PMarryRoom lp = new PMarryRoom ();
				lp.read (msdata);
				p.Add (lp);
			}
		}

		public static void writeLoop (MemoryStream msdata, List<PMarryRoom> p)
		{
			proto_util.writeShort (msdata, (short)p.Count);
			foreach (PMarryRoom i in p) {
				i.write (msdata);
			}
		}

		public PMarryRoom ShallowCopy ()
		{
			return (PMarryRoom)MemberwiseClone ();
		}

		/// <summary>
		/// All three fields are value types, so this gives the same result as ShallowCopy.
		/// </summary>
		public PMarryRoom DeepCopy ()
		{
			MemoryStream ms = new MemoryStream ();
			write (ms);
			ms.Position = 0;
			PMarryRoom copy = new PMarryRoom ();
			copy.read (ms);
			return copy;
		}
	}
}
