/*
 * Has no fields: read consumes nothing from the stream, and getCode returns 21002.
 */
namespace Proto
{
	using System.IO;
	
	
	
	public class PvpPkPlayerFullMsg_82_10
	{
	
		
		public PvpPkPlayerFullMsg_82_10()
		{
			
		}
		
		
		public static int getCode()
		{
			return 21002;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
		}

	}
}
