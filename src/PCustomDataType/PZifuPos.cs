/*
 * Holds one position record: three bytes (pos, type, state) followed by a count-prefixed PKeyValue
 * list. read and write use that same order. readLoop and writeLoop frame a list of positions with
 * a short count. DeepCopy round-trips through a MemoryStream so the copy gets its own data list.
 */
using System.Collections.Generic;
using System.IO;
using System;

using Proto;

namespace PCustomDataType {
	[Serializable]
	public class PZifuPos
	{
		//protocol define variable
		public byte	pos;	//位置
		public byte	type;	//位置资源类型
		public byte	state;	//是否占领提供被攻击次数
		/// <summary>
		/// read appends into this list without clearing it first.
		/// </summary>
		public List<PKeyValue> data = new List<PKeyValue>();	//位置资源及附带数据

		public PZifuPos()
		{
		} 

		//read struct from stream
		public void read(MemoryStream msdata)
		{
			pos = proto_util.readUByte(msdata);
			type = proto_util.readUByte(msdata);
			state = proto_util.readUByte(msdata);
			PKeyValue.readLoop(msdata, data);
		}

		//write struct to stream
		public void write(MemoryStream msdata)
		{
			proto_util.writeUByte(msdata, pos);
			proto_util.writeUByte(msdata, type);
			proto_util.writeUByte(msdata, state);
			PKeyValue.writeLoop(msdata, data);
		}

		//read list from stream
		public static void readLoop(MemoryStream msdata, List<PZifuPos> p)
		{
			// Each of the n positions is decoded into a fresh instance; a zero or negative n adds
			// nothing to p.
			short n = proto_util.readShort(msdata);
			for(int i=0; i < n; i++)
			{
				PZifuPos v = new PZifuPos();
				v.read(msdata);
				p.Add(v);
			}
		}

		//write list to stream
		public static void writeLoop(MemoryStream msdata, List<PZifuPos> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PZifuPos v in p)
				v.write(msdata);
		}

		/// <summary>
		/// The copy shares the data list with the original.
		/// </summary>
		public PZifuPos ShallowCopy()
        {
            return (PZifuPos)MemberwiseClone();
        }

		public PZifuPos DeepCopy()
		{
			MemoryStream stream = new MemoryStream();
			// Rewinds to the start of the written bytes before decoding them.
			this.write(stream);
			stream.Position = 0;

			PZifuPos tt = new PZifuPos();
			tt.read(stream);
			return tt;
		}
	}

}
