/*
 * Decodes two ushorts, times and then maxTimes; since they share a type, only the read order
 * decides which is which.
 */
namespace Proto
{
	using System.IO;
	
	
	
	public class SoulCatchTimesMsg_81_13
	{
		public ushort times;
		public ushort maxTimes;
	
	
		
		public SoulCatchTimesMsg_81_13()
		{
			
		}
		
		
		public static int getCode()
		{
			return 20749;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
			times = proto_util.readUShort(msdata);
			
			maxTimes = proto_util.readUShort(msdata);
		}

	}
}
