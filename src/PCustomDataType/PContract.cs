/*
 * Serialises a three-byte record of type, level and number through proto_util, in that order for
 * both read and write. readLoop and writeLoop put a short count in front of a list. ShallowCopy
 * already yields an independent copy, since every field is a byte.
 */
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType
{
	//契约
	[System.Serializable]
	public class PContract
	{
		public byte type;		///<契约类型
		public byte lvl;		///<等级
		public byte n;		///<编号
		
		public PContract()
		{
		}
		
		public void read(MemoryStream msdata)
		{
			this.type = Proto.proto_util.readUByte( msdata );
			this.lvl = Proto.proto_util.readUByte( msdata );
			this.n = Proto.proto_util.readUByte( msdata );
		}
		
		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUByte( msdata, this.type );
			Proto.proto_util.writeUByte( msdata, this.lvl );
			Proto.proto_util.writeUByte( msdata, this.n );
		}
		
		public static void readLoop( MemoryStream msdata, List<PContract> p )
		{
			// readLoop does not clear p, so calling it on a list that already holds entries leaves
			// them in front of the newly read ones.
			short value_length = Proto.proto_util.readShort( msdata );
			for ( int i = 0; i < value_length; ++i)
			{
				PContract tmp = new PContract();
				tmp.read( msdata );
				p.Add( tmp );
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PContract> p )
		{
			Proto.proto_util.writeShort( msdata, (short)p.Count );
			foreach(var item in p)
			{
				item.write( msdata );
			}
		}
		
		public PContract ShallowCopy()
		{
			return (PContract)MemberwiseClone();
		}
		
		public PContract DeepCopy()
		{
			MemoryStream stream = new MemoryStream();
			this.write( stream );
			stream.Position = 0;
			PContract copy = new PContract();
			copy.read( stream );
			return copy;
		}
		
	}
}
