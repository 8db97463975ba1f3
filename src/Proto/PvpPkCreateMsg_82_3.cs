/*
 * Decodes one ushort, code, from the stream; getCode is static and returns 20995.
 */
namespace Proto
{
	using System.IO;
	
	
	
	public class PvpPkCreateMsg_82_3
	{
		public ushort code;
	
	
		
		public PvpPkCreateMsg_82_3()
		{
			
		}
		
		
		public static int getCode()
		{
			return 20995;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}

	}
}
