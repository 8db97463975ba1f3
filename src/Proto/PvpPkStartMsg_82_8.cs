/*
 * Decodes one ushort, code, from the stream; getCode is static and returns 21000.
 */
namespace Proto
{
	using System.IO;
	
	
	
	public class PvpPkStartMsg_82_8
	{
		public ushort code;
	
	
		
		public PvpPkStartMsg_82_8()
		{
			
		}
		
		
		public static int getCode()
		{
			return 21000;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}

	}
}
