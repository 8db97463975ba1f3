/*
 * Decodes a ushort code, a uint mapid, a byte resetTime and a ushort price, in that order;
 * resetTime and price have the same names and types as fields of DungeonTowerInfoMsg_8_20.
 */
namespace Proto
{
	using System.IO;
	
	
	
	public class DungeonTowerResetMsg_8_22
	{
		public ushort code;
		public uint mapid;
		public byte resetTime;
		public ushort price;
	
	
		
		public DungeonTowerResetMsg_8_22()
		{
			
		}
		
		
		public static int getCode()
		{
			return 2070;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			
			mapid = proto_util.readUInt(msdata);
			
			resetTime = proto_util.readUByte(msdata);
			
			price = proto_util.readUShort(msdata);
		}

	}
}
