/*
 * Carries a material type, count, state, end time and a list of PKeyValue entries. It serializes
 * them through a MemoryStream with proto_util in declaration order, with the list last through
 * PKeyValue's own loop methods. readLoop and writeLoop frame a list of these as a short count then
 * the items.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
	[Serializable]
	public class PMaterialBack
	{
		//	材料类型
		public byte type;

		//	材料数量
		public byte n;

		//	状态(1-可领取 0-不可领取)
		public byte state;

		//	结束时间(即消失时间)
		public uint endTime;
		public List<PKeyValue> material = new List<PKeyValue>();

		public PMaterialBack ()
		{
		}

		public void read (MemoryStream msdata)
		{
			type = proto_util.readUByte (msdata);
			n = proto_util.readUByte (msdata);
			state = proto_util.readUByte (msdata);
			endTime = proto_util.readUInt (msdata);
			PKeyValue.readLoop (msdata, material);
		}

		public void write (MemoryStream msdata)
		{
			proto_util.writeUByte (msdata, type);
			proto_util.writeUByte (msdata, n);
			proto_util.writeUByte (msdata, state);
			proto_util.writeUInt (msdata, endTime);
			PKeyValue.writeLoop (msdata, material);
		}

		public static void readLoop (MemoryStream msdata, List<PMaterialBack> p)
		{
			int count = proto_util.readShort (msdata);
			for (int i = 0; i < count; i ++) {
				PMaterialBack lp = new PMaterialBack ();
				lp.read (msdata);
				p.Add (lp);
			}
		}

		public static void writeLoop (MemoryStream msdata, List<PMaterialBack> p)
		{
			proto_util.writeShort (msdata, (short)p.Count);
			foreach (PMaterialBack i in p) {
				i.write (msdata);
			}
		}

		/// <summary>
		/// Shares the material list with the original, so use DeepCopy when the copy's list will
		/// change.
		/// </summary>
		public PMaterialBack ShallowCopy ()
		{
			return (PMaterialBack)MemberwiseClone ();
		}

		/// <summary>
		/// The new object starts with an empty material list that read refills, so the copy owns
		/// its own list.
		/// </summary>
		public PMaterialBack DeepCopy ()
		{
			MemoryStream ms = new MemoryStream ();
			write (ms);
			ms.Position = 0;
			PMaterialBack copy = new PMaterialBack ();
			copy.read (ms);
			return copy;
		}
	}
}
