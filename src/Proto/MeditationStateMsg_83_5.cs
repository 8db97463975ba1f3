/*
 * Decodes one byte, state, from the stream, so state ranges from 0 to 255.
 */
namespace Proto
{
	using System.IO;
	
	
	
	public class MeditationStateMsg_83_5
	{
		public byte state;
	
	
		
		public MeditationStateMsg_83_5()
		{
			
		}
		
		
		public static int getCode()
		{
			return 21253;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
			state = proto_util.readUByte(msdata);
		}

	}
}
