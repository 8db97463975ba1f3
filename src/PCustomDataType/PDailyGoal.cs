/*
 * Serialises a goal entry of two bytes and a uint accumulated value through proto_util, in the
 * same order for read and write. Lists are framed by a short count via readLoop and writeLoop, and
 * DeepCopy round-trips through a fresh MemoryStream.
 */
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType
{
	[System.Serializable]
	public class PDailyGoal
	{
		public byte id;		///<序号
		public byte state;		///<状态
		public uint value;		///<累计值
		
		public PDailyGoal()
		{
		}
		
		public void read(MemoryStream msdata)
		{
			this.id = Proto.proto_util.readUByte( msdata );
			this.state = Proto.proto_util.readUByte( msdata );
			this.value = Proto.proto_util.readUInt( msdata );
		}
		
		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUByte( msdata, this.id );
			Proto.proto_util.writeUByte( msdata, this.state );
			Proto.proto_util.writeUInt( msdata, this.value );
		}
		
		public static void readLoop( MemoryStream msdata, List<PDailyGoal> p )
		{
			short value_length = Proto.proto_util.readShort( msdata );
			for ( int i = 0; i < value_length; ++i)
			{
				PDailyGoal tmp = new PDailyGoal();
				tmp.read( msdata );
				p.Add( tmp );
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PDailyGoal> p )
		{
			Proto.proto_util.writeShort( msdata, (short)p.Count );
			// Each item writes itself in turn after the count, so the order on the stream matches
			// the order of p.
			foreach(var item in p)
			{
				item.write( msdata );
			}
		}
		
		public PDailyGoal ShallowCopy()
		{
			return (PDailyGoal)MemberwiseClone();
		}
		
		public PDailyGoal DeepCopy()
		{
			MemoryStream stream = new MemoryStream();
			this.write( stream );
			stream.Position = 0;
			PDailyGoal copy = new PDailyGoal();
			copy.read( stream );
			return copy;
		}
		
	}
}
