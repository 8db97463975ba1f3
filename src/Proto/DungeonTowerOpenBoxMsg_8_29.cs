/*
 * Decodes one ushort, code, and nothing more; getCode returns 2077 without needing an instance.
 */
namespace Proto
{
	using System.IO;
	
	
	
	public class DungeonTowerOpenBoxMsg_8_29
	{
		public ushort code;
	
	
		
		public DungeonTowerOpenBoxMsg_8_29()
		{
			
		}
		
		
		public static int getCode()
		{
			return 2077;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}

	}
}
