/*
 * Describes one silk road box: position, goods id, total and current counts, a help flag and an
 * embedded reward. The reward is serialized inline after the scalar fields. PSilkRoads reads and
 * writes lists of these boxes through readLoop and writeLoop.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType
{
	[System.Serializable]
	public class PSilkRoadsBox
	{
		public byte pos;  //宝箱位置
		public uint goodsId; //宝箱ID
		public uint num;  //宝箱数量
		public uint nowNum;  //当前数量
		public byte isHelp;  //是不是助力宝箱
		/// <summary>
		/// The reward object is created here because read calls reward.read directly instead of
		/// allocating one. If reward were null, both read and write would throw.
		/// </summary>
		public PKeyValue reward = new PKeyValue();  //宝箱打开奖励

		public PSilkRoadsBox()
		{
		}


		public void read(MemoryStream msdata)
		{
			pos = proto_util.readUByte(msdata);
			goodsId = proto_util.readUInt(msdata);
			num = proto_util.readUInt(msdata);
			nowNum = proto_util.readUInt(msdata);
			isHelp = proto_util.readUByte(msdata);
			// The reward's own fields follow isHelp with no count or length in front, so they are
			// read by position just like the scalars.
			reward.read(msdata);
		}


		public void write(MemoryStream msdata)
		{
			proto_util.writeUByte(msdata,pos);
			proto_util.writeUInt(msdata,goodsId);
			proto_util.writeUInt(msdata,num);
			proto_util.writeUInt(msdata,nowNum);
			proto_util.writeUByte(msdata,isHelp);
			reward.write(msdata);
		}


		public static void readLoop(MemoryStream msdata, List<PSilkRoadsBox> p)
		{
			int len = proto_util.readShort(msdata);
			for(int i=0; i<len; i++)
			{
				PSilkRoadsBox v = new PSilkRoadsBox();
				v.read(msdata);
				p.Add(v);
			}
		}


		public static void writeLoop(MemoryStream msdata, List<PSilkRoadsBox> p)
		{
			proto_util.writeShort(msdata,(short)p.Count);
			foreach(var v in p)
				v.write(msdata);
		}


		public PSilkRoadsBox ShallowCopy()
		{
			// The clone points at the same reward object, so changing the reward through one box
			// changes it for the other. DeepCopy gives the copy its own reward.
			return (PSilkRoadsBox)this.MemberwiseClone();
		}

		public PSilkRoadsBox DeepCopy()
		{
			MemoryStream stream = new MemoryStream();
			write(stream);			stream.Position = 0;
			PSilkRoadsBox dst = new PSilkRoadsBox();
			dst.read(stream);
			return dst;
		}

	}
}
