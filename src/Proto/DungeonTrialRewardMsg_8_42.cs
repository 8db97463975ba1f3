/*
 * Decodes one nested PTrialInfo through its own read method, then a ushort cost, then a list of
 * PKeyValue pairs into goods.
 */
namespace Proto
{
	using System.IO;
	using System.Collections.Generic;
	
	
	
	public class DungeonTrialRewardMsg_8_42
	{
	
		public PCustomDataType.PTrialInfo info = new PCustomDataType.PTrialInfo();
		public ushort cost;
		public List<PCustomDataType.PKeyValue> goods = new List<PCustomDataType.PKeyValue>();
	
		
		public DungeonTrialRewardMsg_8_42()
		{
			
		}
		
		
		public static int getCode()
		{
			return 2090;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
			// info is read in place on the instance built at construction, and it must finish
			// before cost is read.
			info.read(msdata);
			
			cost = proto_util.readUShort(msdata);
			
			PCustomDataType.PKeyValue.readLoop(msdata, goods);
		}

	}
}
