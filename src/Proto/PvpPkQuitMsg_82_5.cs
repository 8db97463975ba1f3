/*
 * Decodes one ushort, code, from the stream; getCode is static and returns 20997.
 */
namespace Proto
{
	using System.IO;
	
	
	
	public class PvpPkQuitMsg_82_5
	{
		public ushort code;
	
	
		
		public PvpPkQuitMsg_82_5()
		{
			
		}
		
		
		public static int getCode()
		{
			return 20997;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}

	}
}
