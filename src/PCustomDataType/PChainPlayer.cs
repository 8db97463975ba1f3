/*
 * Converts one player entry to and from a MemoryStream through proto_util. read and write visit
 * the same five fields in the same order, so read consumes exactly what write emits. readLoop and
 * writeLoop frame a list as a short count followed by that many entries. DeepCopy reuses write and
 * read to build an independent copy.
 */
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType
{
	[System.Serializable]
	public class PChainPlayer
	{
		public ulong id;		///<角色Id
		public byte job;		///<职业
		public string name = string.Empty;		///<角色名
		public byte state;		///<状态:0默认 1已抢 3重连
		public uint grabSilver;		///<抢/拉暗器消耗
		
		public PChainPlayer()
		{
		}
		
		public void read(MemoryStream msdata)
		{
			this.id = Proto.proto_util.readULong( msdata );
			this.job = Proto.proto_util.readUByte( msdata );
			this.name = Proto.proto_util.readString( msdata );
			this.state = Proto.proto_util.readUByte( msdata );
			this.grabSilver = Proto.proto_util.readUInt( msdata );
		}
		
		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeULong( msdata, this.id );
			Proto.proto_util.writeUByte( msdata, this.job );
			Proto.proto_util.writeString( msdata, this.name );
			Proto.proto_util.writeUByte( msdata, this.state );
			Proto.proto_util.writeUInt( msdata, this.grabSilver );
		}
		
		public static void readLoop( MemoryStream msdata, List<PChainPlayer> p )
		{
			// A zero or negative count leaves the loop unrun and p unchanged, and entries are
			// appended after whatever p already holds.
			short value_length = Proto.proto_util.readShort( msdata );
			for ( int i = 0; i < value_length; ++i)
			{
				PChainPlayer tmp = new PChainPlayer();
				tmp.read( msdata );
				p.Add( tmp );
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PChainPlayer> p )
		{
			Proto.proto_util.writeShort( msdata, (short)p.Count );
			foreach(var item in p)
			{
				item.write( msdata );
			}
		}
		
		public PChainPlayer ShallowCopy()
		{
			return (PChainPlayer)MemberwiseClone();
		}
		
		public PChainPlayer DeepCopy()
		{
			MemoryStream stream = new MemoryStream();
			this.write( stream );
			// Rewinding is needed because otherwise read would start at the end of what write just
			// produced and find no data.
			stream.Position = 0;
			PChainPlayer copy = new PChainPlayer();
			copy.read( stream );
			return copy;
		}
		
	}
}
