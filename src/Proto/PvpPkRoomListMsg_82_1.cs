/*
 * Decodes only a repeated list of PPkRoom entries into list, and leaves the element count and
 * layout to PPkRoom.readLoop.
 */
namespace Proto
{
	using System.IO;
	using System.Collections.Generic;
	
	
	
	public class PvpPkRoomListMsg_82_1
	{
	
		public List<PCustomDataType.PPkRoom> list = new List<PCustomDataType.PPkRoom>();
	
		
		public PvpPkRoomListMsg_82_1()
		{
			
		}
		
		
		public static int getCode()
		{
			return 20993;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
			PCustomDataType.PPkRoom.readLoop(msdata, list);
		}

	}
}
