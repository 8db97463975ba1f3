/*
 * Decodes a single ushort, code, and nothing else; getCode returns 21251 without needing an
 * instance.
 */
namespace Proto
{
	using System.IO;
	
	
	
	public class MeditationStopMsg_83_3
	{
		public ushort code;
	
	
		
		public MeditationStopMsg_83_3()
		{
			
		}
		
		
		public static int getCode()
		{
			return 21251;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}

	}
}
