/*
 * Has no fields: read consumes nothing, and getCode returns 20999.
 */
namespace Proto
{
	using System.IO;
	
	
	
	public class PvpPkKickNotifyMsg_82_7
	{
	
		
		public PvpPkKickNotifyMsg_82_7()
		{
			
		}
		
		
		public static int getCode()
		{
			return 20999;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
		}

	}
}
