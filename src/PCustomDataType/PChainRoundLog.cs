/*
 * Moves one round's record, a round number, an id and a nested list of PChainGrab entries, through
 * a MemoryStream with proto_util. read and write handle the two scalars and then hand the list to
 * PChainGrab's own readLoop and writeLoop. On the stream, the nested list therefore sits as a
 * count plus entries right after bestId.
 */
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType
{
	///<每轮记录
	[System.Serializable]
	public class PChainRoundLog
	{
		public ushort round;		///<轮数
		public ulong bestId;		///<最优拉取者ID
		public List<PChainGrab> list = new List<PChainGrab>();		///<拉取记录
		
		public PChainRoundLog()
		{
		}
		
		public void read(MemoryStream msdata)
		{
			this.round = Proto.proto_util.readUShort( msdata );
			this.bestId = Proto.proto_util.readULong( msdata );
			// readLoop appends, so reading into an instance whose list already has entries keeps
			// the old ones in front of the new.
			PChainGrab.readLoop( msdata, this.list );
		}
		
		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUShort( msdata, this.round );
			Proto.proto_util.writeULong( msdata, this.bestId );
			PChainGrab.writeLoop( msdata, this.list );
		}
		
		public static void readLoop( MemoryStream msdata, List<PChainRoundLog> p )
		{
			short value_length = Proto.proto_util.readShort( msdata );
			for ( int i = 0; i < value_length; ++i)
			{
				PChainRoundLog tmp = new PChainRoundLog();
				tmp.read( msdata );
				p.Add( tmp );
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PChainRoundLog> p )
		{
			Proto.proto_util.writeShort( msdata, (short)p.Count );
			foreach(var item in p)
			{
				item.write( msdata );
			}
		}
		
		public PChainRoundLog ShallowCopy()
		{
			// The copy shares the same list object, so adding to one list changes the other;
			// DeepCopy avoids this.
			return (PChainRoundLog)MemberwiseClone();
		}
		
		public PChainRoundLog DeepCopy()
		{
			MemoryStream stream = new MemoryStream();
			this.write( stream );
			stream.Position = 0;
			PChainRoundLog copy = new PChainRoundLog();
			copy.read( stream );
			return copy;
		}
		
	}
}
