/*
 * Decodes two byte fields, times and then remainTime; since they are bytes, each can only hold
 * values from 0 to 255.
 */
namespace Proto
{
	using System.IO;
	
	
	
	public class DungeonSilverTreeInfoMsg_8_11
	{
		public byte times;
		public byte remainTime;
	
	
		
		public DungeonSilverTreeInfoMsg_8_11()
		{
			
		}
		
		
		public static int getCode()
		{
			return 2059;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
			times = proto_util.readUByte(msdata);
			
			remainTime = proto_util.readUByte(msdata);
		}

	}
}
