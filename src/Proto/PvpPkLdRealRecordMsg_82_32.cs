/*
 * Decodes a byte roleNum followed by a ushort kill; the byte is read first, so reordering the
 * reads would misalign kill.
 */
namespace Proto
{
	using System.IO;
	
	
	
	public class PvpPkLdRealRecordMsg_82_32
	{
		public byte roleNum;
		public ushort kill;
	
	
		
		public PvpPkLdRealRecordMsg_82_32()
		{
			
		}
		
		
		public static int getCode()
		{
			return 21024;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
			roleNum = proto_util.readUByte(msdata);
			
			kill = proto_util.readUShort(msdata);
		}

	}
}
