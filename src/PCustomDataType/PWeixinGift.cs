/*
 * Holds the text and reward data for one gift entry and encodes it positionally. The encoded order
 * is five strings (title, subtitle, top, rule, way), then startTime and endTime, then the goods
 * list. That last list is declared before way but travels last. Strings default to string.Empty,
 * so a new instance has no null strings to pass to write. The loop helpers add a short count, and
 * DeepCopy round-trips through the codec.
 */
using System.Collections.Generic;
using System.IO;
using System;

using Proto;

namespace PCustomDataType {
	[Serializable]
	public class PWeixinGift
	{
		//protocol define variable
		public string title = string.Empty;	//标题
		public string subtitle = string.Empty;	//副标题
		public string top = string.Empty;	//礼品框上方说明
		public string rule = string.Empty;	//活动规则
		/// <summary>
		/// Encoded last, after endTime, by both read and write.
		/// </summary>
		public List<PKeyValue> goods = new List<PKeyValue>();	//物品奖励组献
		public string way = string.Empty;	//兑换方式
		public uint	startTime;	//开始时间
		public uint	endTime;	//结束时间

		public PWeixinGift()
		{
		} 

		//read struct from stream
		public void read(MemoryStream msdata)
		{
			title = proto_util.readString(msdata);
			subtitle = proto_util.readString(msdata);
			top = proto_util.readString(msdata);
			rule = proto_util.readString(msdata);
			// way is read straight after rule, ahead of the two times and the goods list,
			// mirroring write.
			way = proto_util.readString(msdata);
			startTime = proto_util.readUInt(msdata);
			endTime = proto_util.readUInt(msdata);
			PKeyValue.readLoop(msdata, goods);
		}

		//write struct to stream
		public void write(MemoryStream msdata)
		{
			proto_util.writeString(msdata, title);
			proto_util.writeString(msdata, subtitle);
			proto_util.writeString(msdata, top);
			proto_util.writeString(msdata, rule);
			proto_util.writeString(msdata, way);
			proto_util.writeUInt(msdata, startTime);
			proto_util.writeUInt(msdata, endTime);
			PKeyValue.writeLoop(msdata, goods);
		}

		//read list from stream
		public static void readLoop(MemoryStream msdata, List<PWeixinGift> p)
		{
			// A zero or negative count reads no entries; new entries are appended after any p
			// already holds.
			short n = proto_util.readShort(msdata);
			for(int i=0; i < n; i++)
			{
				PWeixinGift v = new PWeixinGift();
				v.read(msdata);
				p.Add(v);
			}
		}

		//write list to stream
		public static void writeLoop(MemoryStream msdata, List<PWeixinGift> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PWeixinGift v in p)
				v.write(msdata);
		}

		/// <summary>
		/// Strings are immutable, so sharing them is harmless, but the copy shares the same goods
		/// list with the original.
		/// </summary>
		public PWeixinGift ShallowCopy()
        {
            return (PWeixinGift)MemberwiseClone();
        }

		public PWeixinGift DeepCopy()
		{
			MemoryStream stream = new MemoryStream();
			this.write(stream);
			// Rewinds before reading back; otherwise read would start past the written data.
			stream.Position = 0;

			PWeixinGift tt = new PWeixinGift();
			tt.read(stream);
			return tt;
		}

	}

}
