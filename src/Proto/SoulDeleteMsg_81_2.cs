/*
 * Decodes a byte repos, then a repeated list of uints into list through readLoopUInt; repos must
 * be read first because the list follows it.
 */
namespace Proto
{
	using System.IO;
	using System.Collections.Generic;
	
	
	
	public class SoulDeleteMsg_81_2
	{
		public byte repos;
	
		public List<uint> list = new List<uint>();
	
		
		public SoulDeleteMsg_81_2()
		{
			
		}
		
		
		public static int getCode()
		{
			return 20738;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
			repos = proto_util.readUByte(msdata);
			
			proto_util.readLoopUInt(msdata, list);
		}

	}
}
