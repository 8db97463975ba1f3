/*
 * Decodes one uint, num, from the stream; getCode is static and returns 20745.
 */
namespace Proto
{
	using System.IO;
	
	
	
	public class SoulChipInfoMsg_81_9
	{
		public uint num;
	
	
		
		public SoulChipInfoMsg_81_9()
		{
			
		}
		
		
		public static int getCode()
		{
			return 20745;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
			num = proto_util.readUInt(msdata);
		}

	}
}
