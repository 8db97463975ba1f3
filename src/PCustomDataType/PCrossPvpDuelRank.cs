/*
 * Serialises a five-field ranking row (rank, role id, name, score and server id) through
 * proto_util, with read mirroring write's order. The layout is PCrossKwQualifyRank's without the
 * phase and fight fields, so the two records are not interchangeable on the stream. readLoop and
 * writeLoop frame lists with a short count.
 */
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType
{
	[System.Serializable]
	public class PCrossPvpDuelRank
	{
		public ushort rank;		///<排名
		public ulong roleId;		///<角色Id
		/// <summary>
		/// Initialised to an empty string, so a row written before any read still has a value to
		/// hand to writeString.
		/// </summary>
		public string name = string.Empty;		///<角色名
		public uint score;		///<积分
		public ushort serverId;		///<服务器ID
		
		public PCrossPvpDuelRank()
		{
		}
		
		public void read(MemoryStream msdata)
		{
			this.rank = Proto.proto_util.readUShort( msdata );
			this.roleId = Proto.proto_util.readULong( msdata );
			this.name = Proto.proto_util.readString( msdata );
			this.score = Proto.proto_util.readUInt( msdata );
			this.serverId = Proto.proto_util.readUShort( msdata );
		}
		
		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUShort( msdata, this.rank );
			Proto.proto_util.writeULong( msdata, this.roleId );
			Proto.proto_util.writeString( msdata, this.name );
			Proto.proto_util.writeUInt( msdata, this.score );
			Proto.proto_util.writeUShort( msdata, this.serverId );
		}
		
		public static void readLoop( MemoryStream msdata, List<PCrossPvpDuelRank> p )
		{
			short value_length = Proto.proto_util.readShort( msdata );
			// Each iteration reads one whole row before moving on to the next, so the rows come
			// out in stream order.
			for ( int i = 0; i < value_length; ++i)
			{
				PCrossPvpDuelRank tmp = new PCrossPvpDuelRank();
				tmp.read( msdata );
				p.Add( tmp );
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PCrossPvpDuelRank> p )
		{
			Proto.proto_util.writeShort( msdata, (short)p.Count );
			foreach(var item in p)
			{
				item.write( msdata );
			}
		}
		
		public PCrossPvpDuelRank ShallowCopy()
		{
			return (PCrossPvpDuelRank)MemberwiseClone();
		}
		
		public PCrossPvpDuelRank DeepCopy()
		{
			MemoryStream stream = new MemoryStream();
			this.write( stream );
			stream.Position = 0;
			PCrossPvpDuelRank copy = new PCrossPvpDuelRank();
			copy.read( stream );
			return copy;
		}
		
	}
}
