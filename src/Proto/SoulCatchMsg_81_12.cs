/*
 * Decodes a ushort code, a byte oldMonster and a uint id, the same layout as SoulHuntMsg_81_6 but
 * with a different getCode value.
 */
namespace Proto
{
	using System.IO;
	
	
	
	public class SoulCatchMsg_81_12
	{
		public ushort code;
		public byte oldMonster;
		public uint id;
	
	
		
		public SoulCatchMsg_81_12()
		{
			
		}
		
		
		public static int getCode()
		{
			return 20748;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			
			oldMonster = proto_util.readUByte(msdata);
			
			id = proto_util.readUInt(msdata);
		}

	}
}
