/*
 * Reads and writes a single position byte and an equip id through proto_util, and frames lists of
 * them as a 16-bit count followed by the records. It offers only stream conversion, with no copy
 * methods.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
	public class PPetEquip
	{
		public byte pos;
		public uint equipid;
		public PPetEquip()
		{
		}

		public void read(MemoryStream msdata)
		{
			pos = proto_util.readUByte(msdata);
			equipid = proto_util.readUInt(msdata);
		}

		public void write(MemoryStream msdata)
		{
			proto_util.writeUByte(msdata, pos);
			proto_util.writeUInt(msdata, equipid);
		}

		public static void readLoop(MemoryStream msdata,List<PPetEquip> p)
		{
			// A zero or negative count leaves p unchanged.
			short len = proto_util.readShort(msdata);
			for (int i = 0; i < len; i++)
			{
				PPetEquip pcd = new PPetEquip();
				pcd.read(msdata);
				p.Add(pcd);
			}
		}

		public static void writeLoop(MemoryStream msdata,List<PPetEquip> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PPetEquip pcd in p)
			{
				pcd.write(msdata);
			}
		}
	}
}
