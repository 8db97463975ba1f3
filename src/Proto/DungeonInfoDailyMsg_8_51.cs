/*
 * Decodes a message holding a uint type and two ushorts, remain and buyCount, followed by a
 * repeated list of PDungeonDailyInfo entries, all read in that order from one stream.
 */
namespace Proto
{
	using System.IO;
	using System.Collections.Generic;
	
	
	
	public class DungeonInfoDailyMsg_8_51
	{
		public uint type;
		public ushort remain;
		public ushort buyCount;
	
		/// <summary>
		/// Created empty at construction, so it is not null before read fills it through
		/// PDungeonDailyInfo.readLoop.
		/// </summary>
		public List<PCustomDataType.PDungeonDailyInfo> list = new List<PCustomDataType.PDungeonDailyInfo>();
	
		
		public DungeonInfoDailyMsg_8_51()
		{
			
		}
		
		
		public static int getCode()
		{
			return 2099;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
			type = proto_util.readUInt(msdata);
			
			remain = proto_util.readUShort(msdata);
			
			buyCount = proto_util.readUShort(msdata);
			
			PCustomDataType.PDungeonDailyInfo.readLoop(msdata, list);
		}

	}
}
