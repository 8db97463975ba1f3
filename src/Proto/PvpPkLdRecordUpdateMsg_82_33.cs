/*
 * Decodes only a repeated list of PPvpLdUpdate entries into info; the list is created empty at
 * construction and filled by readLoop.
 */
namespace Proto
{
	using System.IO;
	using System.Collections.Generic;
	
	
	
	public class PvpPkLdRecordUpdateMsg_82_33
	{
	
		public List<PCustomDataType.PPvpLdUpdate> info = new List<PCustomDataType.PPvpLdUpdate>();
	
		
		public PvpPkLdRecordUpdateMsg_82_33()
		{
			
		}
		
		
		public static int getCode()
		{
			return 21025;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
			PCustomDataType.PPvpLdUpdate.readLoop(msdata, info);
		}

	}
}
