/*
 * Decodes one ushort, code, from the stream; getCode is static and returns 20740.
 */
namespace Proto
{
	using System.IO;
	
	
	
	public class SoulEatMsg_81_4
	{
		public ushort code;
	
	
		
		public SoulEatMsg_81_4()
		{
			
		}
		
		
		public static int getCode()
		{
			return 20740;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}

	}
}
