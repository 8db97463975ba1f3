/*
 * Serialises a room record, an id and two byte counts, through proto_util, reading and writing the
 * fields in one fixed order. The loop helpers put a short count ahead of the entries. DeepCopy
 * builds its copy by writing to a fresh stream, rewinding and reading back.
 */
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType
{
	[System.Serializable]
	public class PChainRoom
	{
		public uint id;		///<房间ID
		public byte num;		///<当前人数
		public byte maxNum;		///<最大人数
		
		public PChainRoom()
		{
		}
		
		public void read(MemoryStream msdata)
		{
			this.id = Proto.proto_util.readUInt( msdata );
			this.num = Proto.proto_util.readUByte( msdata );
			this.maxNum = Proto.proto_util.readUByte( msdata );
		}
		
		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUInt( msdata, this.id );
			Proto.proto_util.writeUByte( msdata, this.num );
			Proto.proto_util.writeUByte( msdata, this.maxNum );
		}
		
		public static void readLoop( MemoryStream msdata, List<PChainRoom> p )
		{
			short value_length = Proto.proto_util.readShort( msdata );
			for ( int i = 0; i < value_length; ++i)
			{
				PChainRoom tmp = new PChainRoom();
				tmp.read( msdata );
				p.Add( tmp );
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PChainRoom> p )
		{
			// The count is cast to short to match the readShort that readLoop uses to frame the
			// list.
			Proto.proto_util.writeShort( msdata, (short)p.Count );
			foreach(var item in p)
			{
				item.write( msdata );
			}
		}
		
		public PChainRoom ShallowCopy()
		{
			// All fields are value types, so this memberwise copy is already independent of the
			// original.
			return (PChainRoom)MemberwiseClone();
		}
		
		public PChainRoom DeepCopy()
		{
			MemoryStream stream = new MemoryStream();
			this.write( stream );
			stream.Position = 0;
			PChainRoom copy = new PChainRoom();
			copy.read( stream );
			return copy;
		}
		
	}
}
