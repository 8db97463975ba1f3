/*
 * Decodes one byte, id, from the stream; getCode is static and returns 20746.
 */
namespace Proto
{
	using System.IO;
	
	
	
	public class SoulMonsterMsg_81_10
	{
		public byte id;
	
	
		
		public SoulMonsterMsg_81_10()
		{
			
		}
		
		
		public static int getCode()
		{
			return 20746;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
			id = proto_util.readUByte(msdata);
		}

	}
}
