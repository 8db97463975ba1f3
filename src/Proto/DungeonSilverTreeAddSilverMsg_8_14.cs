/*
 * Decodes two uints, monid followed by silver; both use readUInt, so if the two reads were swapped
 * the types would not show it.
 */
namespace Proto
{
	using System.IO;
	
	
	
	public class DungeonSilverTreeAddSilverMsg_8_14
	{
		public uint monid;
		public uint silver;
	
	
		
		public DungeonSilverTreeAddSilverMsg_8_14()
		{
			
		}
		
		
		public static int getCode()
		{
			return 2062;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
			monid = proto_util.readUInt(msdata);
			
			silver = proto_util.readUInt(msdata);
		}

	}
}
