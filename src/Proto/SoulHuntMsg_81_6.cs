/*
 * Decodes a ushort code, a byte oldMonster and a uint id, in that order; getCode returns 20742.
 */
namespace Proto
{
	using System.IO;
	
	
	
	public class SoulHuntMsg_81_6
	{
		public ushort code;
		public byte oldMonster;
		public uint id;
	
	
		
		public SoulHuntMsg_81_6()
		{
			
		}
		
		
		public static int getCode()
		{
			return 20742;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			
			oldMonster = proto_util.readUByte(msdata);
			
			id = proto_util.readUInt(msdata);
		}

	}
}
