/*
 * Pairs a dungeon group id with a byte counter and serializes them in that order through
 * proto_util. It offers only read, write and the short-counted list helpers, with no copy methods
 * or Serializable attribute.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType
{
	public class PDungeonCount
	{
		// 副本组ID
		public UInt16 groupid;
		// 已掠夺次数
		public Byte count;

		public PDungeonCount()
		{
		}

		public void read(MemoryStream msdata)
		{
			groupid = proto_util.readUShort(msdata);
			// count travels as one byte, so it holds 0 to 255.
			count = proto_util.readUByte(msdata);
		}

		public void write(MemoryStream msdata)
		{
			proto_util.writeUShort(msdata, groupid);
			proto_util.writeUByte(msdata, count);
		}

		public static void readLoop(MemoryStream msdata, List<PDungeonCount> p)
		{
			// Reads a short count and appends that many group/count pairs to p; a count of zero or
			// below adds nothing.
			int len = proto_util.readShort(msdata);
			for (int i = 0; i < len; i++)
			{
				PDungeonCount data = new PDungeonCount();
				data.read(msdata);
				p.Add(data);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PDungeonCount> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach( PDungeonCount v in p)
			{
				v.write(msdata);
			}
		}
	}
}
