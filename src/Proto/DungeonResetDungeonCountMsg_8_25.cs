/*
 * Decodes a single ushort, code, from the stream; getCode returns 2073 as a static constant.
 */
namespace Proto
{
	using System.IO;
	
	
	
	public class DungeonResetDungeonCountMsg_8_25
	{
		public ushort code;
	
	
		
		public DungeonResetDungeonCountMsg_8_25()
		{
			
		}
		
		
		public static int getCode()
		{
			return 2073;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}

	}
}
