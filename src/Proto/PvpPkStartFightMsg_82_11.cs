/*
 * Decodes one byte, time, so its value lies between 0 and 255; getCode returns 21003.
 */
namespace Proto
{
	using System.IO;
	
	
	
	public class PvpPkStartFightMsg_82_11
	{
		public byte time;
	
	
		
		public PvpPkStartFightMsg_82_11()
		{
			
		}
		
		
		public static int getCode()
		{
			return 21003;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
			time = proto_util.readUByte(msdata);
		}

	}
}
