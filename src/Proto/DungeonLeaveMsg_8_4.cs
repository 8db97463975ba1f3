/*
 * Has no fields: read takes nothing from the stream, and getCode returns 2052.
 */
namespace Proto
{
	using System.IO;
	
	
	
	public class DungeonLeaveMsg_8_4
	{
	
		
		public DungeonLeaveMsg_8_4()
		{
			
		}
		
		
		public static int getCode()
		{
			return 2052;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
		}

	}
}
