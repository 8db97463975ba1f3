/*
 * Serialises a small update record, a uint id, a byte position and a uint count, through
 * proto_util in that order both ways. Lists use a short count prefix, and DeepCopy round-trips the
 * record through a MemoryStream.
 */
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType
{
	///<消费返礼用于更新
	[System.Serializable]
	public class PCostReturnUpdate
	{
		public uint id;		///<ID
		public byte pos;		///<位置
		public uint rewardNum;		///<可兑换次数
		
		public PCostReturnUpdate()
		{
		}
		
		public void read(MemoryStream msdata)
		{
			this.id = Proto.proto_util.readUInt( msdata );
			this.pos = Proto.proto_util.readUByte( msdata );
			this.rewardNum = Proto.proto_util.readUInt( msdata );
		}
		
		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUInt( msdata, this.id );
			Proto.proto_util.writeUByte( msdata, this.pos );
			Proto.proto_util.writeUInt( msdata, this.rewardNum );
		}
		
		public static void readLoop( MemoryStream msdata, List<PCostReturnUpdate> p )
		{
			// The count is read as a signed short, the counterpart of writeShort in writeLoop, so
			// both sides must keep this framing.
			short value_length = Proto.proto_util.readShort( msdata );
			for ( int i = 0; i < value_length; ++i)
			{
				PCostReturnUpdate tmp = new PCostReturnUpdate();
				tmp.read( msdata );
				p.Add( tmp );
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PCostReturnUpdate> p )
		{
			Proto.proto_util.writeShort( msdata, (short)p.Count );
			foreach(var item in p)
			{
				item.write( msdata );
			}
		}
		
		public PCostReturnUpdate ShallowCopy()
		{
			return (PCostReturnUpdate)MemberwiseClone();
		}
		
		public PCostReturnUpdate DeepCopy()
		{
			MemoryStream stream = new MemoryStream();
			this.write( stream );
			stream.Position = 0;
			PCostReturnUpdate copy = new PCostReturnUpdate();
			copy.read( stream );
			return copy;
		}
		
	}
}
