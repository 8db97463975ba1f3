/*
 * Moves one ranking row of seven fields, mixing ushort, ulong, string, byte and uint, to and from
 * a MemoryStream with proto_util. read and write list the fields in an identical order. A field
 * added to one method has to go at the same place in the other, or every later field is read from
 * the wrong bytes. Rankings travel as a short count plus rows, and DeepCopy round-trips a row
 * through a fresh stream.
 */
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType
{
	[System.Serializable]
	public class PCrossKwQualifyRank
	{
		public ushort rank;		///<排名
		public ulong roleId;		///<角色Id
		public string name = string.Empty;		///<角色名
		/// <summary>
		/// read stores whatever byte arrives; nothing here limits it to the two values described.
		/// </summary>
		public byte phase;		///<状态 0 海选 1 晋级
		public uint score;		///<积分
		public ushort serverId;		///<服务器ID
		public ulong fight;		///<战力
		
		public PCrossKwQualifyRank()
		{
		}
		
		public void read(MemoryStream msdata)
		{
			this.rank = Proto.proto_util.readUShort( msdata );
			this.roleId = Proto.proto_util.readULong( msdata );
			this.name = Proto.proto_util.readString( msdata );
			this.phase = Proto.proto_util.readUByte( msdata );
			this.score = Proto.proto_util.readUInt( msdata );
			this.serverId = Proto.proto_util.readUShort( msdata );
			this.fight = Proto.proto_util.readULong( msdata );
		}
		
		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUShort( msdata, this.rank );
			Proto.proto_util.writeULong( msdata, this.roleId );
			Proto.proto_util.writeString( msdata, this.name );
			Proto.proto_util.writeUByte( msdata, this.phase );
			Proto.proto_util.writeUInt( msdata, this.score );
			Proto.proto_util.writeUShort( msdata, this.serverId );
			Proto.proto_util.writeULong( msdata, this.fight );
		}
		
		public static void readLoop( MemoryStream msdata, List<PCrossKwQualifyRank> p )
		{
			short value_length = Proto.proto_util.readShort( msdata );
			for ( int i = 0; i < value_length; ++i)
			{
				PCrossKwQualifyRank tmp = new PCrossKwQualifyRank();
				tmp.read( msdata );
				p.Add( tmp );
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PCrossKwQualifyRank> p )
		{
			Proto.proto_util.writeShort( msdata, (short)p.Count );
			foreach(var item in p)
			{
				item.write( msdata );
			}
		}
		
		public PCrossKwQualifyRank ShallowCopy()
		{
			// name is an immutable string and every other field is a value type, so this copy
			// shares no mutable state.
			return (PCrossKwQualifyRank)MemberwiseClone();
		}
		
		public PCrossKwQualifyRank DeepCopy()
		{
			MemoryStream stream = new MemoryStream();
			this.write( stream );
			stream.Position = 0;
			PCrossKwQualifyRank copy = new PCrossKwQualifyRank();
			copy.read( stream );
			return copy;
		}
		
	}
}
