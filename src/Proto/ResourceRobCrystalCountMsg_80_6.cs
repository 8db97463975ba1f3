/*
 * Decodes one byte, count, from the stream, so count can only range from 0 to 255.
 */
namespace Proto
{
	using System.IO;
	
	
	
	public class ResourceRobCrystalCountMsg_80_6
	{
		public byte count;
	
	
		
		public ResourceRobCrystalCountMsg_80_6()
		{
			
		}
		
		
		public static int getCode()
		{
			return 20486;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
			count = proto_util.readUByte(msdata);
		}

	}
}
