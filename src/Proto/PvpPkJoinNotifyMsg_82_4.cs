/*
 * Has no fields: read leaves the stream untouched, and getCode returns 20996.
 */
namespace Proto
{
	using System.IO;
	
	
	
	public class PvpPkJoinNotifyMsg_82_4
	{
	
		
		public PvpPkJoinNotifyMsg_82_4()
		{
			
		}
		
		
		public static int getCode()
		{
			return 20996;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
		}

	}
}
