/*
 * Carries an activity record with an id, two strings, start and end times and a nested list of
 * PCostReturnGoods, and converts it to and from a MemoryStream via proto_util. write emits the
 * five scalars in order and then the goods list through PCostReturnGoods.writeLoop. read mirrors
 * this exactly, so changing one side means changing the other. DeepCopy rebuilds the whole tree,
 * goods included, through a write and read round trip.
 */
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType
{
	///<消费返礼
	[System.Serializable]
	public class PCostReturnGift
	{
		public uint id;		///<ID
		public string tag = string.Empty;		///<标题
		public string desc = string.Empty;		///<描述
		public uint startTime;		///<开始时间
		public uint endTime;		///<结束时间
		public List<PCostReturnGoods> list = new List<PCostReturnGoods>();		///<商品列表
		
		public PCostReturnGift()
		{
		}
		
		public void read(MemoryStream msdata)
		{
			this.id = Proto.proto_util.readUInt( msdata );
			this.tag = Proto.proto_util.readString( msdata );
			this.desc = Proto.proto_util.readString( msdata );
			this.startTime = Proto.proto_util.readUInt( msdata );
			this.endTime = Proto.proto_util.readUInt( msdata );
			// The goods are appended to this.list, so only a fresh instance ends up holding just
			// what the stream contains.
			PCostReturnGoods.readLoop( msdata, this.list );
		}
		
		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUInt( msdata, this.id );
			Proto.proto_util.writeString( msdata, this.tag );
			Proto.proto_util.writeString( msdata, this.desc );
			Proto.proto_util.writeUInt( msdata, this.startTime );
			Proto.proto_util.writeUInt( msdata, this.endTime );
			PCostReturnGoods.writeLoop( msdata, this.list );
		}
		
		public static void readLoop( MemoryStream msdata, List<PCostReturnGift> p )
		{
			short value_length = Proto.proto_util.readShort( msdata );
			for ( int i = 0; i < value_length; ++i)
			{
				PCostReturnGift tmp = new PCostReturnGift();
				tmp.read( msdata );
				p.Add( tmp );
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PCostReturnGift> p )
		{
			Proto.proto_util.writeShort( msdata, (short)p.Count );
			foreach(var item in p)
			{
				item.write( msdata );
			}
		}
		
		public PCostReturnGift ShallowCopy()
		{
			// Strings are immutable, but the goods list is a single object shared by the original
			// and the copy.
			return (PCostReturnGift)MemberwiseClone();
		}
		
		public PCostReturnGift DeepCopy()
		{
			MemoryStream stream = new MemoryStream();
			this.write( stream );
			stream.Position = 0;
			PCostReturnGift copy = new PCostReturnGift();
			copy.read( stream );
			return copy;
		}
		
	}
}
