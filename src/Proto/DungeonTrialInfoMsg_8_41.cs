/*
 * Decodes only a repeated list of PTrialInfo entries into info, and leaves the element count and
 * layout to PTrialInfo.readLoop.
 */
namespace Proto
{
	using System.IO;
	using System.Collections.Generic;
	
	
	
	public class DungeonTrialInfoMsg_8_41
	{
	
		public List<PCustomDataType.PTrialInfo> info = new List<PCustomDataType.PTrialInfo>();
	
		
		public DungeonTrialInfoMsg_8_41()
		{
			
		}
		
		
		public static int getCode()
		{
			return 2089;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
			PCustomDataType.PTrialInfo.readLoop(msdata, info);
		}

	}
}
