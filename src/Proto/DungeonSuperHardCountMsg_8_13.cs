/*
 * Decodes two ushorts, superRemain and then hardRemain; they share a type, so only the read order
 * decides which value goes where.
 */
namespace Proto
{
	using System.IO;
	
	
	
	public class DungeonSuperHardCountMsg_8_13
	{
		public ushort superRemain;
		public ushort hardRemain;
	
	
		
		public DungeonSuperHardCountMsg_8_13()
		{
			
		}
		
		
		public static int getCode()
		{
			return 2061;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
			superRemain = proto_util.readUShort(msdata);
			
			hardRemain = proto_util.readUShort(msdata);
		}

	}
}
