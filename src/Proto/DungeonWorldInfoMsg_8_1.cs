/*
 * Decodes a repeated list of uints into ids through proto_util.readLoopUInt; ids is empty, not
 * null, before read runs.
 */
namespace Proto
{
	using System.IO;
	using System.Collections.Generic;
	
	
	
	public class DungeonWorldInfoMsg_8_1
	{
	
		public List<uint> ids = new List<uint>();
	
		
		public DungeonWorldInfoMsg_8_1()
		{
			
		}
		
		
		public static int getCode()
		{
			return 2049;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
			proto_util.readLoopUInt(msdata, ids);
		}

	}
}
