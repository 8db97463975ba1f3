/*
 * Decodes one uint, point, from the stream; getCode is static and returns 21505.
 */
namespace Proto
{
	using System.IO;
	
	
	
	public class FamePointMsg_84_1
	{
		public uint point;
	
	
		
		public FamePointMsg_84_1()
		{
			
		}
		
		
		public static int getCode()
		{
			return 21505;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
			point = proto_util.readUInt(msdata);
		}

	}
}
