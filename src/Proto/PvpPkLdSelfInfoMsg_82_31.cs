/*
 * Decodes a byte pos and then a ushort kill, the same layout as PvpPkLdRealRecordMsg_82_32 under
 * different field names.
 */
namespace Proto
{
	using System.IO;
	
	
	
	public class PvpPkLdSelfInfoMsg_82_31
	{
		public byte pos;
		public ushort kill;
	
	
		
		public PvpPkLdSelfInfoMsg_82_31()
		{
			
		}
		
		
		public static int getCode()
		{
			return 21023;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
			pos = proto_util.readUByte(msdata);
			
			kill = proto_util.readUShort(msdata);
		}

	}
}
