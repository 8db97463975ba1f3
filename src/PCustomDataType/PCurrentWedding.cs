/*
 * Serialises a record of a time, a bool flag and two id/name pairs through proto_util, with read
 * consuming exactly what write produces in the same order. A list of these travels as a short
 * count followed by the entries. DeepCopy makes an independent instance by writing to a new
 * MemoryStream, rewinding to position 0 and reading back.
 */
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType
{
	[System.Serializable]
	public class PCurrentWedding
	{
		public uint time;		///<时间
		/// <summary>
		/// This field sits between time and ridA on the stream and is handled by readBool and
		/// writeBool in that slot.
		/// </summary>
		public bool isGoing;		///<是否有婚礼进行中
		public ulong ridA;		///<角色ID
		public string nameA = string.Empty;		///<角色A
		public ulong ridB;		///<角色ID
		public string nameB = string.Empty;		///<角色B
		
		public PCurrentWedding()
		{
		}
		
		public void read(MemoryStream msdata)
		{
			this.time = Proto.proto_util.readUInt( msdata );
			this.isGoing = Proto.proto_util.readBool( msdata );
			this.ridA = Proto.proto_util.readULong( msdata );
			this.nameA = Proto.proto_util.readString( msdata );
			this.ridB = Proto.proto_util.readULong( msdata );
			this.nameB = Proto.proto_util.readString( msdata );
		}
		
		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUInt( msdata, this.time );
			Proto.proto_util.writeBool( msdata, this.isGoing );
			Proto.proto_util.writeULong( msdata, this.ridA );
			Proto.proto_util.writeString( msdata, this.nameA );
			Proto.proto_util.writeULong( msdata, this.ridB );
			Proto.proto_util.writeString( msdata, this.nameB );
		}
		
		public static void readLoop( MemoryStream msdata, List<PCurrentWedding> p )
		{
			short value_length = Proto.proto_util.readShort( msdata );
			for ( int i = 0; i < value_length; ++i)
			{
				PCurrentWedding tmp = new PCurrentWedding();
				tmp.read( msdata );
				p.Add( tmp );
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PCurrentWedding> p )
		{
			Proto.proto_util.writeShort( msdata, (short)p.Count );
			foreach(var item in p)
			{
				item.write( msdata );
			}
		}
		
		public PCurrentWedding ShallowCopy()
		{
			// Every field is a value type or an immutable string, so this copy shares no mutable
			// state.
			return (PCurrentWedding)MemberwiseClone();
		}
		
		public PCurrentWedding DeepCopy()
		{
			MemoryStream stream = new MemoryStream();
			this.write( stream );
			stream.Position = 0;
			PCurrentWedding copy = new PCurrentWedding();
			copy.read( stream );
			return copy;
		}
		
	}
}
