/*
 * Records a red packet that was sent: its id, type, total diamonds, packet and received counts,
 * and send time. It serializes these through proto_util in a fixed order. The list helpers put a
 * short count before the elements, and DeepCopy makes its copy by writing and re-reading through a
 * new stream.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType
{
	[System.Serializable]
	public class PSendRedPacket
	{
		public uint packetId;	//ID
		public byte type;	//红包类型
		public uint money;	//总钻石数量
		public ushort packetNum;	//总红包数量
		public ushort recvNum;	//已领取次数
		public uint time;	//发送时间时间戳

		public PSendRedPacket()
		{
		}


		public void read(MemoryStream msdata)
		{
			// The order here (id, type, money, packetNum, recvNum, time) must match write.
			// packetNum and recvNum are both ushorts, so swapping them would silently exchange
			// their values rather than fail.
			packetId = proto_util.readUInt(msdata);
			type = proto_util.readUByte(msdata);
			money = proto_util.readUInt(msdata);
			packetNum = proto_util.readUShort(msdata);
			recvNum = proto_util.readUShort(msdata);
			time = proto_util.readUInt(msdata);
		}


		public void write(MemoryStream msdata)
		{
			proto_util.writeUInt(msdata,packetId);
			proto_util.writeUByte(msdata,type);
			proto_util.writeUInt(msdata,money);
			proto_util.writeUShort(msdata,packetNum);
			proto_util.writeUShort(msdata,recvNum);
			proto_util.writeUInt(msdata,time);
		}


		public static void readLoop(MemoryStream msdata, List<PSendRedPacket> p)
		{
			// Reads the short count and appends that many packets to p. A count of zero or less
			// adds nothing.
			int len = proto_util.readShort(msdata);
			for(int i=0; i<len; i++)
			{
				PSendRedPacket v = new PSendRedPacket();
				v.read(msdata);
				p.Add(v);
			}
		}


		public static void writeLoop(MemoryStream msdata, List<PSendRedPacket> p)
		{
			proto_util.writeShort(msdata,(short)p.Count);
			foreach(var v in p)
				v.write(msdata);
		}


		public PSendRedPacket ShallowCopy()
		{
			return (PSendRedPacket)this.MemberwiseClone();
		}

		public PSendRedPacket DeepCopy()
		{
			MemoryStream stream = new MemoryStream();
			// The stream is rewound before read, because otherwise read would begin past the bytes
			// just written.
			write(stream);			stream.Position = 0;
			PSendRedPacket dst = new PSendRedPacket();
			dst.read(stream);
			return dst;
		}

	}
}
