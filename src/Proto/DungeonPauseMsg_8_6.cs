/*
 * Decodes a single ushort, code, from the stream; getCode returns 2054 as a static value.
 */
namespace Proto
{
	using System.IO;
	
	
	
	public class DungeonPauseMsg_8_6
	{
		public ushort code;
	
	
		
		public DungeonPauseMsg_8_6()
		{
			
		}
		
		
		public static int getCode()
		{
			return 2054;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}

	}
}
