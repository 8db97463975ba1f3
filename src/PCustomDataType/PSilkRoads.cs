/*
 * Describes a silk road held by one role: owner id, status, start time, then a list of boxes and a
 * list of start rewards. read and write handle the scalars first and then each list through its
 * element type's count-prefixed loop, in the same order. DeepCopy round-trips through a stream, so
 * the copy gets fresh lists and fresh box objects.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType
{
	[System.Serializable]
	public class PSilkRoads
	{
		public ulong roleId; //持有丝绸之路的人 id
		public byte status; //丝绸之路状态
		public uint time;  //开始时间
		public List<PSilkRoadsBox> boxes = new List<PSilkRoadsBox>();  //宝箱信息列表
		public List<PKeyValue> startReward = new List<PKeyValue>();  //起点奖励列表

		public PSilkRoads()
		{
		}


		public void read(MemoryStream msdata)
		{
			// roleId is a ulong, unlike the uint ids in the other types here, so it uses the ULong
			// helpers on both sides.
			roleId = proto_util.readULong(msdata);
			status = proto_util.readUByte(msdata);
			time = proto_util.readUInt(msdata);
			// Both lists are appended to rather than replaced, so reading into a used instance
			// keeps any old boxes and rewards in front of the new ones.
			PSilkRoadsBox.readLoop(msdata,boxes);
			PKeyValue.readLoop(msdata,startReward);
		}


		public void write(MemoryStream msdata)
		{
			proto_util.writeULong(msdata,roleId);
			proto_util.writeUByte(msdata,status);
			proto_util.writeUInt(msdata,time);
			PSilkRoadsBox.writeLoop(msdata,boxes);
			PKeyValue.writeLoop(msdata,startReward);
		}


		public static void readLoop(MemoryStream msdata, List<PSilkRoads> p)
		{
			int len = proto_util.readShort(msdata);
			for(int i=0; i<len; i++)
			{
				PSilkRoads v = new PSilkRoads();
				v.read(msdata);
				p.Add(v);
			}
		}


		public static void writeLoop(MemoryStream msdata, List<PSilkRoads> p)
		{
			proto_util.writeShort(msdata,(short)p.Count);
			foreach(var v in p)
				v.write(msdata);
		}



		public PSilkRoads ShallowCopy()
		{
			// The clone shares the boxes and startReward lists with the original, so changing a
			// list through one object changes it for both.
			return (PSilkRoads)this.MemberwiseClone();
		}

		public PSilkRoads DeepCopy()
		{
			MemoryStream stream = new MemoryStream();
			write(stream);			stream.Position = 0;
			PSilkRoads dst = new PSilkRoads();
			dst.read(stream);
			return dst;
		}

	}
}
