/*
 * Has no fields: read consumes nothing from the stream, and getCode returns 20997.
 */
namespace Proto
{
	using System.IO;
	
	
	
	public class PvpPkJoinNotifyMsg_82_5
	{
	
		
		public PvpPkJoinNotifyMsg_82_5()
		{
			
		}
		
		
		public static int getCode()
		{
			return 20997;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
		}

	}
}
