/*
 * Has no fields: read consumes nothing, and the static getCode returns 2054.
 */
namespace Proto
{
	using System.IO;
	
	
	
	public class DungeonStopMsg_8_6
	{
	
		
		public DungeonStopMsg_8_6()
		{
			
		}
		
		
		public static int getCode()
		{
			return 2054;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
		}

	}
}
