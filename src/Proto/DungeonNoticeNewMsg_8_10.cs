/*
 * Decodes a single uint, mapid, from the stream; getCode returns 2058 without needing an instance.
 */
namespace Proto
{
	using System.IO;
	
	
	
	public class DungeonNoticeNewMsg_8_10
	{
		public uint mapid;
	
	
		
		public DungeonNoticeNewMsg_8_10()
		{
			
		}
		
		
		public static int getCode()
		{
			return 2058;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
			mapid = proto_util.readUInt(msdata);
		}

	}
}
