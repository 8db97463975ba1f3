/*
 * Decodes a single byte, result, from the stream; getCode is static and returns 21004.
 */
namespace Proto
{
	using System.IO;
	
	
	
	public class PvpPkFightResultMsg_82_12
	{
		public byte result;
	
	
		
		public PvpPkFightResultMsg_82_12()
		{
			
		}
		
		
		public static int getCode()
		{
			return 21004;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
			result = proto_util.readUByte(msdata);
		}

	}
}
