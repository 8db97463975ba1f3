/*
 * Describes one rush box: server id, box id, an expire timestamp and a state byte. It serializes
 * these fields in that fixed order through proto_util. The list helpers prefix a short count, and
 * DeepCopy writes and re-reads the box to make an independent copy.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType
{
	[System.Serializable]
	public class PRushBox
	{
		public uint id;	//buffServer端的唯一id
		public byte boxId;	//箱子id
		public uint expire;	//过期时间戳1s 非百毒(强盗)箱子，存放可打开的时间；百毒箱子，存放过期时间
		public byte state;	//0默认状态，1免疫状态，2百毒状态

		public PRushBox()
		{
		}


		public void read(MemoryStream msdata)
		{
			// Fields must be read in the same order write emits them: id, boxId, expire, state.
			// Swapping any two would misread every field after them.
			id = proto_util.readUInt(msdata);
			boxId = proto_util.readUByte(msdata);
			expire = proto_util.readUInt(msdata);
			state = proto_util.readUByte(msdata);
		}


		public void write(MemoryStream msdata)
		{
			proto_util.writeUInt(msdata,id);
			proto_util.writeUByte(msdata,boxId);
			proto_util.writeUInt(msdata,expire);
			proto_util.writeUByte(msdata,state);
		}


		public static void readLoop(MemoryStream msdata, List<PRushBox> p)
		{
			// Boxes are appended to p, and a count of zero or less adds none.
			int len = proto_util.readShort(msdata);
			for(int i=0; i<len; i++)
			{
				PRushBox v = new PRushBox();
				v.read(msdata);
				p.Add(v);
			}
		}


		public static void writeLoop(MemoryStream msdata, List<PRushBox> p)
		{
			proto_util.writeShort(msdata,(short)p.Count);
			foreach(var v in p)
				v.write(msdata);
		}


		public PRushBox ShallowCopy()
		{
			// Every field is a value type, so this copy is already independent of the original.
			return (PRushBox)this.MemberwiseClone();
		}

		public PRushBox DeepCopy()
		{
			MemoryStream stream = new MemoryStream();
			write(stream);			stream.Position = 0;
			PRushBox dst = new PRushBox();
			dst.read(stream);
			return dst;
		}

	}
}
