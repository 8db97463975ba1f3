/*
 * Decodes one ushort, code, from the stream; getCode is static and returns 20741.
 */
namespace Proto
{
	using System.IO;
	
	
	
	public class SoulOneKeyEatMsg_81_5
	{
		public ushort code;
	
	
		
		public SoulOneKeyEatMsg_81_5()
		{
			
		}
		
		
		public static int getCode()
		{
			return 20741;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}

	}
}
