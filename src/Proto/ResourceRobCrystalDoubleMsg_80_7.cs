/*
 * Decodes a single byte, state; getCode returns 20487 without needing an instance.
 */
namespace Proto
{
	using System.IO;
	
	
	
	public class ResourceRobCrystalDoubleMsg_80_7
	{
		public byte state;
	
	
		
		public ResourceRobCrystalDoubleMsg_80_7()
		{
			
		}
		
		
		public static int getCode()
		{
			return 20487;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
			state = proto_util.readUByte(msdata);
		}

	}
}
