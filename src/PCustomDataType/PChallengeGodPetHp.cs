/*
 * Reads and writes a record of two byte indices and a ulong hp total through proto_util, using one
 * field order in both directions. Lists travel as a short count followed by the entries. DeepCopy
 * round-trips the object through a new MemoryStream.
 */
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType
{
	[System.Serializable]
	public class PChallengeGodPetHp
	{
		public byte group;		///<第几组
		public byte set;		///<第几套
		public ulong hp;		///<当前阵容全体血量
		
		public PChallengeGodPetHp()
		{
		}
		
		public void read(MemoryStream msdata)
		{
			this.group = Proto.proto_util.readUByte( msdata );
			this.set = Proto.proto_util.readUByte( msdata );
			this.hp = Proto.proto_util.readULong( msdata );
		}
		
		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUByte( msdata, this.group );
			Proto.proto_util.writeUByte( msdata, this.set );
			Proto.proto_util.writeULong( msdata, this.hp );
		}
		
		public static void readLoop( MemoryStream msdata, List<PChallengeGodPetHp> p )
		{
			// With a count of 3, read runs three times on the same stream, each call continuing
			// where the previous entry ended.
			short value_length = Proto.proto_util.readShort( msdata );
			for ( int i = 0; i < value_length; ++i)
			{
				PChallengeGodPetHp tmp = new PChallengeGodPetHp();
				tmp.read( msdata );
				p.Add( tmp );
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PChallengeGodPetHp> p )
		{
			Proto.proto_util.writeShort( msdata, (short)p.Count );
			foreach(var item in p)
			{
				item.write( msdata );
			}
		}
		
		public PChallengeGodPetHp ShallowCopy()
		{
			return (PChallengeGodPetHp)MemberwiseClone();
		}
		
		public PChallengeGodPetHp DeepCopy()
		{
			MemoryStream stream = new MemoryStream();
			this.write( stream );
			stream.Position = 0;
			PChallengeGodPetHp copy = new PChallengeGodPetHp();
			copy.read( stream );
			return copy;
		}
		
	}
}
