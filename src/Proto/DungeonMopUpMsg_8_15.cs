/*
 * Decodes a ushort code and a uint mapid, then two repeated lists back to back: PDungeonReward
 * entries into reward and PKeyValue pairs into extraReward.
 */
namespace Proto
{
	using System.IO;
	using System.Collections.Generic;
	
	
	
	public class DungeonMopUpMsg_8_15
	{
		public ushort code;
		public uint mapid;
	
		public List<PCustomDataType.PDungeonReward> reward = new List<PCustomDataType.PDungeonReward>();
		public List<PCustomDataType.PKeyValue> extraReward = new List<PCustomDataType.PKeyValue>();
	
		
		public DungeonMopUpMsg_8_15()
		{
			
		}
		
		
		public static int getCode()
		{
			return 2063;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			
			mapid = proto_util.readUInt(msdata);
			
			// The reward list must be read in full before extraReward, because the second readLoop
			// starts wherever the first one stops in the stream.
			PCustomDataType.PDungeonReward.readLoop(msdata, reward);
			
			PCustomDataType.PKeyValue.readLoop(msdata, extraReward);
		}

	}
}
