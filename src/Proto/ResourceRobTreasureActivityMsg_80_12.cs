/*
 * Decodes a single byte, state, from the stream; getCode is static and returns 20492.
 */
namespace Proto
{
	using System.IO;
	
	
	
	public class ResourceRobTreasureActivityMsg_80_12
	{
		public byte state;
	
	
		
		public ResourceRobTreasureActivityMsg_80_12()
		{
			
		}
		
		
		public static int getCode()
		{
			return 20492;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
			state = proto_util.readUByte(msdata);
		}

	}
}
