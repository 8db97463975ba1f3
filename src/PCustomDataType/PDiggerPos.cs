/*
 * Holds a dig point, made up of a map id, x and y coordinates and an item id, serialized through
 * proto_util in declaration order. readLoop and writeLoop frame lists of points with a short
 * count, and DeepCopy clones by a write-then-read round trip.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType
{
	[Serializable]
	public class PDiggerPos
	{
		// 挖掘点地图id
		public uint mapId;
		// 挖掘点坐标x
		public ushort x;
		// 挖掘点坐标y
		public ushort y;
		// 挖掘点物品id
		public uint goods;

		public PDiggerPos()
		{
		}

		public void read(MemoryStream msdata)
		{
			mapId = proto_util.readUInt(msdata);
			// x is read before y, matching write; swapping the order on only one side would
			// transpose the coordinates.
			x = proto_util.readUShort(msdata);
			y = proto_util.readUShort(msdata);
			goods = proto_util.readUInt(msdata);
		}

		public void write(MemoryStream msdata)
		{
			proto_util.writeUInt(msdata, mapId);
			proto_util.writeUShort(msdata, x);
			proto_util.writeUShort(msdata, y);
			proto_util.writeUInt(msdata, goods);
		}

		public static void readLoop(MemoryStream msdata, List<PDiggerPos> p)
		{
			int len = proto_util.readShort(msdata);
			for (int i = 0; i < len; i++)
			{
				PDiggerPos data = new PDiggerPos();
				data.read(msdata);
				p.Add(data);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PDiggerPos> p)
		{
			// The list length goes on the wire as a short ahead of the points, which is the prefix
			// readLoop reads back to know how many to decode.
			proto_util.writeShort(msdata, (short)p.Count);
			foreach( PDiggerPos v in p)
			{
				v.write(msdata);
			}
		}

		public PDiggerPos ShallowCopy()
		{
			return (PDiggerPos)base.MemberwiseClone();
		}

		public PDiggerPos DeepCopy()
		{
			MemoryStream tmp = new MemoryStream();
			this.write(tmp);
			// Rewinds so read sees the bytes write just produced.
			tmp.Position = 0;

			PDiggerPos ret = new PDiggerPos();
			ret.read(tmp);
			return ret;
		}
	}
}
