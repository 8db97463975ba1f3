/*
 * Has no fields: read leaves the stream as it is, and getCode returns 21000.
 */
namespace Proto
{
	using System.IO;
	
	
	
	public class PvpPkKickNotifyMsg_82_8
	{
	
		
		public PvpPkKickNotifyMsg_82_8()
		{
			
		}
		
		
		public static int getCode()
		{
			return 21000;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
		}

	}
}
