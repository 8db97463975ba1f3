/*
 * Decodes a single uint, num; getCode returns 20744 without needing an instance.
 */
namespace Proto
{
	using System.IO;
	
	
	
	public class SoulCrystalInfoMsg_81_8
	{
		public uint num;
	
	
		
		public SoulCrystalInfoMsg_81_8()
		{
			
		}
		
		
		public static int getCode()
		{
			return 20744;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
			num = proto_util.readUInt(msdata);
		}

	}
}
