/*
 * Decodes only a repeated list of PDungeonLiveRank entries, and leaves the element count and
 * layout to PDungeonLiveRank.readLoop.
 */
namespace Proto
{
	using System.IO;
	using System.Collections.Generic;
	
	
	
	public class DungeonLiveRankMsg_8_57
	{
	
		/// <summary>
		/// Initialized at construction, so it is not null before read runs.
		/// </summary>
		public List<PCustomDataType.PDungeonLiveRank> list = new List<PCustomDataType.PDungeonLiveRank>();
	
		
		public DungeonLiveRankMsg_8_57()
		{
			
		}
		
		
		public static int getCode()
		{
			return 2105;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
			PCustomDataType.PDungeonLiveRank.readLoop(msdata, list);
		}

	}
}
