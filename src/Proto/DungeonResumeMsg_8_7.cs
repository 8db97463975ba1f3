/*
 * Decodes two ushorts in order, code and then remainTime; swapping the two reads would exchange
 * their values.
 */
namespace Proto
{
	using System.IO;
	
	
	
	public class DungeonResumeMsg_8_7
	{
		public ushort code;
		public ushort remainTime;
	
	
		
		public DungeonResumeMsg_8_7()
		{
			
		}
		
		
		public static int getCode()
		{
			return 2055;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			
			remainTime = proto_util.readUShort(msdata);
		}

	}
}
