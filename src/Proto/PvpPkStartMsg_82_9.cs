/*
 * Decodes a single ushort, code; getCode returns 21001 as a static constant.
 */
namespace Proto
{
	using System.IO;
	
	
	
	public class PvpPkStartMsg_82_9
	{
		public ushort code;
	
	
		
		public PvpPkStartMsg_82_9()
		{
			
		}
		
		
		public static int getCode()
		{
			return 21001;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}

	}
}
