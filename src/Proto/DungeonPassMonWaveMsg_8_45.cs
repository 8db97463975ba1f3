/*
 * Decodes one ushort, wave, from the stream; the message has no other fields or lists.
 */
namespace Proto
{
	using System.IO;
	
	
	
	public class DungeonPassMonWaveMsg_8_45
	{
		public ushort wave;
	
	
		
		public DungeonPassMonWaveMsg_8_45()
		{
			
		}
		
		
		public static int getCode()
		{
			return 2093;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
			wave = proto_util.readUShort(msdata);
		}

	}
}
