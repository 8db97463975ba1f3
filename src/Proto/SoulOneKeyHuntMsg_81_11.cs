/*
 * Decodes a ushort code, then two uints, soulId and eatExp; the uints share a type, so only their
 * order separates them.
 */
namespace Proto
{
	using System.IO;
	
	
	
	public class SoulOneKeyHuntMsg_81_11
	{
		public ushort code;
		public uint soulId;
		public uint eatExp;
	
	
		
		public SoulOneKeyHuntMsg_81_11()
		{
			
		}
		
		
		public static int getCode()
		{
			return 20747;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			
			soulId = proto_util.readUInt(msdata);
			
			eatExp = proto_util.readUInt(msdata);
		}

	}
}
