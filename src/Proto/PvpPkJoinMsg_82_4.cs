/*
 * Decodes a single ushort, code; getCode returns 20996 without needing an instance.
 */
namespace Proto
{
	using System.IO;
	
	
	
	public class PvpPkJoinMsg_82_4
	{
		public ushort code;
	
	
		
		public PvpPkJoinMsg_82_4()
		{
			
		}
		
		
		public static int getCode()
		{
			return 20996;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}

	}
}
