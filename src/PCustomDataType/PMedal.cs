/*
 * Carries a medal id and level and serializes them through a MemoryStream with proto_util, id
 * first. Unlike the other types here it has no Serializable attribute and no copy methods. Lists
 * use the same short count framing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;
//	自定义类型

namespace PCustomDataType
{
	//	勋章
	public class PMedal
	{
		//	勋章id[枚举值:MedalType]
		public byte id;

		//	等级
		public byte lvl;
		
		public PMedal ()
		{
		}

		public void read (MemoryStream msdata)
		{
			id = proto_util.readUByte (msdata);
			lvl = proto_util.readUByte (msdata);
		}

		public void write (MemoryStream msdata)
		{
			proto_util.writeUByte (msdata, id);
			proto_util.writeUByte (msdata, lvl);
		}

		/// <summary>
		/// Appends to p; a count of zero or below adds nothing.
		/// </summary>
		public static void readLoop (MemoryStream msdata, List<PMedal> p)
		{
			int count = proto_util.readShort (msdata);
			for (int i = 0; i < count; i ++) {
				PMedal lp = new PMedal ();
				lp.read (msdata);
				p.Add (lp);
			}
		}

		public static void writeLoop (MemoryStream msdata, List<PMedal> p)
		{
			proto_util.writeShort (msdata, (short)p.Count);
			foreach (PMedal i in p) {
				i.write (msdata);
			}
		}
	}
}
