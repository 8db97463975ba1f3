/*
 * Decodes only a repeated list of PResourceRob entries into list, and leaves the element count and
 * layout to PResourceRob.readLoop.
 */
namespace Proto
{
	using System.IO;
	using System.Collections.Generic;
	
	
	
	public class ResourceRobInfoMsg_80_1
	{
	
		public List<PCustomDataType.PResourceRob> list = new List<PCustomDataType.PResourceRob>();
	
		
		public ResourceRobInfoMsg_80_1()
		{
			
		}
		
		
		public static int getCode()
		{
			return 20481;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
			PCustomDataType.PResourceRob.readLoop(msdata, list);
		}

	}
}
