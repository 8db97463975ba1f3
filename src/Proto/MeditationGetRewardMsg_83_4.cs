/*
 * Decodes a ushort code followed by two uints, exp and spirit; the two uints share a type, so only
 * their order separates them.
 */
namespace Proto
{
	using System.IO;
	
	
	
	public class MeditationGetRewardMsg_83_4
	{
		public ushort code;
		public uint exp;
		public uint spirit;
	
	
		
		public MeditationGetRewardMsg_83_4()
		{
			
		}
		
		
		public static int getCode()
		{
			return 21252;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			
			exp = proto_util.readUInt(msdata);
			
			spirit = proto_util.readUInt(msdata);
		}

	}
}
