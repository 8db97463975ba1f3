/*
 * Decodes only a repeated list of PResourceRobItemState entries; the list field is named state and
 * is created empty at construction, so it is not null before read runs.
 */
namespace Proto
{
	using System.IO;
	using System.Collections.Generic;
	
	
	
	public class ResourceRobItemStateMsg_80_4
	{
	
		public List<PCustomDataType.PResourceRobItemState> state = new List<PCustomDataType.PResourceRobItemState>();
	
		
		public ResourceRobItemStateMsg_80_4()
		{
			
		}
		
		
		public static int getCode()
		{
			return 20484;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
			PCustomDataType.PResourceRobItemState.readLoop(msdata, state);
		}

	}
}
