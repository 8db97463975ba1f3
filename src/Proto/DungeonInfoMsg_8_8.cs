/*
 * Decodes a single uint, expire, from the stream; getCode is static, so it needs no instance.
 */
namespace Proto
{
	using System.IO;
	
	
	
	public class DungeonInfoMsg_8_8
	{
		public uint expire;
	
	
		
		public DungeonInfoMsg_8_8()
		{
			
		}
		
		
		public static int getCode()
		{
			return 2056;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
			expire = proto_util.readUInt(msdata);
		}

	}
}
