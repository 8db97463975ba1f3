/*
 * Decodes a single ushort, code; getCode returns 20740 as a static constant.
 */
namespace Proto
{
	using System.IO;
	
	
	
	public class SoulEateMsg_81_4
	{
		public ushort code;
	
	
		
		public SoulEateMsg_81_4()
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
