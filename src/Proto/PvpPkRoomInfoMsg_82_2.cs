/*
 * Decodes a uint id and then a repeated list of PPkPlayer entries into players; id must be read
 * first because the list follows it in the stream.
 */
namespace Proto
{
	using System.IO;
	using System.Collections.Generic;
	
	
	
	public class PvpPkRoomInfoMsg_82_2
	{
		public uint id;
	
		public List<PCustomDataType.PPkPlayer> players = new List<PCustomDataType.PPkPlayer>();
	
		
		public PvpPkRoomInfoMsg_82_2()
		{
			
		}
		
		
		public static int getCode()
		{
			return 20994;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
			id = proto_util.readUInt(msdata);
			
			PCustomDataType.PPkPlayer.readLoop(msdata, players);
		}

	}
}
