/*
 * Has no fields: read consumes nothing from the stream, and getCode returns 2092.
 */
namespace Proto
{
	using System.IO;
	
	
	
	public class DungeonRefreshMonMsg_8_44
	{
	
		
		public DungeonRefreshMonMsg_8_44()
		{
			
		}
		
		
		public static int getCode()
		{
			return 2092;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
		}

	}
}
