/*
 * Decodes a single ushort, code; getCode is static and returns 20999.
 */
namespace Proto
{
	using System.IO;
	
	
	
	public class PvpPkKickMsg_82_7
	{
		public ushort code;
	
	
		
		public PvpPkKickMsg_82_7()
		{
			
		}
		
		
		public static int getCode()
		{
			return 20999;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}

	}
}
