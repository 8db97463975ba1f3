/*
 * Decodes a ushort code followed by a uint soulId; getCode returns 20743 without needing an
 * instance.
 */
namespace Proto
{
	using System.IO;
	
	
	
	public class SoulExchangeMsg_81_7
	{
		public ushort code;
		public uint soulId;
	
	
		
		public SoulExchangeMsg_81_7()
		{
			
		}
		
		
		public static int getCode()
		{
			return 20743;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			
			soulId = proto_util.readUInt(msdata);
		}

	}
}
