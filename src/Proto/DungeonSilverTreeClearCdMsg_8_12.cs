/*
 * Decodes a single ushort, code, from the stream and nothing else; getCode returns 2060.
 */
namespace Proto
{
	using System.IO;
	
	
	
	public class DungeonSilverTreeClearCdMsg_8_12
	{
		public ushort code;
	
	
		
		public DungeonSilverTreeClearCdMsg_8_12()
		{
			
		}
		
		
		public static int getCode()
		{
			return 2060;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}

	}
}
