/*
 * Serialises one goods slot, a byte position followed by five uints, through proto_util, with read
 * taking them in the order write puts them down. PCostReturnGift reads and writes its goods list
 * through this class's readLoop and writeLoop, which frame the entries with a short count.
 * DeepCopy round-trips through a fresh MemoryStream.
 */
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType
{
	///<商品
	[System.Serializable]
	public class PCostReturnGoods
	{
		public byte pos;		///<位置
		public uint costId;		///<消耗ID
		public uint costNum;		///<消耗数量
		public uint returnId;		///<返还ID
		public uint returnNum;		///<返还数量
		public uint rewardNum;		///<次数
		
		public PCostReturnGoods()
		{
		}
		
		public void read(MemoryStream msdata)
		{
			this.pos = Proto.proto_util.readUByte( msdata );
			this.costId = Proto.proto_util.readUInt( msdata );
			this.costNum = Proto.proto_util.readUInt( msdata );
			this.returnId = Proto.proto_util.readUInt( msdata );
			this.returnNum = Proto.proto_util.readUInt( msdata );
			this.rewardNum = Proto.proto_util.readUInt( msdata );
		}
		
		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUByte( msdata, this.pos );
			Proto.proto_util.writeUInt( msdata, this.costId );
			Proto.proto_util.writeUInt( msdata, this.costNum );
			Proto.proto_util.writeUInt( msdata, this.returnId );
			Proto.proto_util.writeUInt( msdata, this.returnNum );
			Proto.proto_util.writeUInt( msdata, this.rewardNum );
		}
		
		public static void readLoop( MemoryStream msdata, List<PCostReturnGoods> p )
		{
			// For a count of 2, two goods are read one after another and appended; a count of 0 or
			// less reads nothing more from the stream.
			short value_length = Proto.proto_util.readShort( msdata );
			for ( int i = 0; i < value_length; ++i)
			{
				PCostReturnGoods tmp = new PCostReturnGoods();
				tmp.read( msdata );
				p.Add( tmp );
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PCostReturnGoods> p )
		{
			Proto.proto_util.writeShort( msdata, (short)p.Count );
			foreach(var item in p)
			{
				item.write( msdata );
			}
		}
		
		public PCostReturnGoods ShallowCopy()
		{
			// All six fields are value types, so this copy is independent of the original.
			return (PCostReturnGoods)MemberwiseClone();
		}
		
		public PCostReturnGoods DeepCopy()
		{
			MemoryStream stream = new MemoryStream();
			this.write( stream );
			stream.Position = 0;
			PCostReturnGoods copy = new PCostReturnGoods();
			copy.read( stream );
			return copy;
		}
		
	}
}
