/*
 * Decodes a single ushort, code; getCode returns 20998 without needing an instance.
 */
namespace Proto
{
	using System.IO;
	
	
	
	public class PvpPkQuitMsg_82_6
	{
		public ushort code;
	
	
		
		public PvpPkQuitMsg_82_6()
		{
			
		}
		
		
		public static int getCode()
		{
			return 20998;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}

	}
}
