/*
 * Decodes a uint enterCount and then a ushort record; the uint is read first because each read
 * continues where the previous one stopped.
 */
namespace Proto
{
	using System.IO;
	
	
	
	public class DungeonLiveInfoMsg_8_56
	{
		public uint enterCount;
		public ushort record;
	
	
		
		public DungeonLiveInfoMsg_8_56()
		{
			
		}
		
		
		public static int getCode()
		{
			return 2104;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
			enterCount = proto_util.readUInt(msdata);
			
			record = proto_util.readUShort(msdata);
		}

	}
}
