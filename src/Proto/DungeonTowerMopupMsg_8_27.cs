/*
 * Decodes a single ushort, code, from the stream; getCode returns 2075 as a static value.
 */
namespace Proto
{
	using System.IO;
	
	
	
	public class DungeonTowerMopupMsg_8_27
	{
		public ushort code;
	
	
		
		public DungeonTowerMopupMsg_8_27()
		{
			
		}
		
		
		public static int getCode()
		{
			return 2075;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}

	}
}
