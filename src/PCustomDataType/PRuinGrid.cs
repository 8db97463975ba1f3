/*
 * Holds the state of one ruin grid cell and moves it to and from a MemoryStream through
 * proto_util. read and write handle the same fields in the same order: coordinates, config id,
 * purchase count, two flags, then the monster's hp and fight values. Values are read back by
 * position, so the two methods must stay in step. readLoop and writeLoop put a short count before
 * a list of cells, and DeepCopy builds its copy by writing this cell and reading it back.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType
{
	[System.Serializable]
	public class PRuinGrid
	{
		public byte x;	//格子x坐标
		public byte y;	//格子y坐标
		public uint configId;	//格子配置ID
		public ushort buyTimes;	//格子购买的次数
		public bool isLock;	//是否解锁
		public bool isVisible;	//是否可见
		public uint monHp;	//寻宝格子怪的血量
		public uint monFight;	//寻宝格子怪的战力

		public PRuinGrid()
		{
		}


		public void read(MemoryStream msdata)
		{
			x = proto_util.readUByte(msdata);
			y = proto_util.readUByte(msdata);
			configId = proto_util.readUInt(msdata);
			buyTimes = proto_util.readUShort(msdata);
			isLock = proto_util.readBool(msdata);
			isVisible = proto_util.readBool(msdata);
			monHp = proto_util.readUInt(msdata);
			monFight = proto_util.readUInt(msdata);
		}


		public void write(MemoryStream msdata)
		{
			proto_util.writeUByte(msdata,x);
			proto_util.writeUByte(msdata,y);
			proto_util.writeUInt(msdata,configId);
			proto_util.writeUShort(msdata,buyTimes);
			proto_util.writeBool(msdata,isLock);
			proto_util.writeBool(msdata,isVisible);
			proto_util.writeUInt(msdata,monHp);
			proto_util.writeUInt(msdata,monFight);
		}


		public static void readLoop(MemoryStream msdata, List<PRuinGrid> p)
		{
			// The count is read as a signed short, so a negative count runs the loop zero times.
			// Cells are appended, so any entries already in p stay ahead of them.
			int len = proto_util.readShort(msdata);
			for(int i=0; i<len; i++)
			{
				PRuinGrid v = new PRuinGrid();
				v.read(msdata);
				p.Add(v);
			}
		}


		public static void writeLoop(MemoryStream msdata, List<PRuinGrid> p)
		{
			// The count is written as a short, so p.Count must fit in a 16-bit signed value for
			// readLoop to get the same length back.
			proto_util.writeShort(msdata,(short)p.Count);
			foreach(var v in p)
				v.write(msdata);
		}


		public PRuinGrid ShallowCopy()
		{
			return (PRuinGrid)this.MemberwiseClone();
		}

		public PRuinGrid DeepCopy()
		{
			MemoryStream stream = new MemoryStream();
			// Rewinding to 0 is needed; otherwise read would start at the end of the bytes write
			// just produced.
			write(stream);			stream.Position = 0;
			PRuinGrid dst = new PRuinGrid();
			dst.read(stream);
			return dst;
		}

	}
}
