/*
 * Reads and writes two single-byte values for each record through proto_util, and frames lists of
 * records as a 16-bit count followed by the records. It provides no copy methods.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
	public class PPetSkill
	{
		public byte id;
		public byte lvl;
		public PPetSkill()
		{
		}

		public void read(MemoryStream msdata)
		{
			id = proto_util.readUByte(msdata);
			lvl = proto_util.readUByte(msdata);
		}

		public void write(MemoryStream msdata)
		{
			proto_util.writeUByte(msdata, id);
			proto_util.writeUByte(msdata, lvl);
		}

		public static void readLoop(MemoryStream msdata,List<PPetSkill> p)
		{
			short len = proto_util.readShort(msdata);
			for (int i = 0; i < len; i++)
			{
				PPetSkill pcd = new PPetSkill();
				pcd.read(msdata);
				p.Add(pcd);
			}
		}

		public static void writeLoop(MemoryStream msdata,List<PPetSkill> p)
		{
			// Writes p.Count as a short, the same width readLoop reads back before it loops.
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PPetSkill pcd in p)
			{
				pcd.write(msdata);
			}
		}
	}
}
