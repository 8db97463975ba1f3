/*
 * Wraps one PDungeonMapInfo; read passes the whole stream to info.read, which decodes the nested
 * fields in place on the instance created at construction.
 */
namespace Proto
{
	using System.IO;
	
	
	
	public class DungeonMapInfoMsg_8_2
	{
	
		public PCustomDataType.PDungeonMapInfo info = new PCustomDataType.PDungeonMapInfo();
	
		
		public DungeonMapInfoMsg_8_2()
		{
			
		}
		
		
		public static int getCode()
		{
			return 2050;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
			info.read(msdata);
		}

	}
}
