/*
 * Decodes a single ushort, code, and nothing else; getCode returns 20741 without needing an
 * instance.
 */
namespace Proto
{
	using System.IO;
	
	
	
	public class SoulOneKeyEateMsg_81_5
	{
		public ushort code;
	
	
		
		public SoulOneKeyEateMsg_81_5()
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
