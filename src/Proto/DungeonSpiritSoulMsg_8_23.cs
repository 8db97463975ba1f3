/*
 * Decodes one uint, spiritSoul, from the stream; getCode is static and returns 2071.
 */
namespace Proto
{
	using System.IO;
	
	
	
	public class DungeonSpiritSoulMsg_8_23
	{
		public uint spiritSoul;
	
	
		
		public DungeonSpiritSoulMsg_8_23()
		{
			
		}
		
		
		public static int getCode()
		{
			return 2071;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
			spiritSoul = proto_util.readUInt(msdata);
		}

	}
}
