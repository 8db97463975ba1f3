/*
 * Decodes a single ushort, code; getCode returns 20739 as a static value.
 */
namespace Proto
{
	using System.IO;
	
	
	
	public class SoulMoveMsg_81_3
	{
		public ushort code;
	
	
		
		public SoulMoveMsg_81_3()
		{
			
		}
		
		
		public static int getCode()
		{
			return 20739;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}

	}
}
