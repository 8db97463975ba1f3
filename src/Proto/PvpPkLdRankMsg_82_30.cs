/*
 * Decodes two bytes, page and sum, then a repeated list of PPvpLdRank entries into rank.
 */
namespace Proto
{
	using System.IO;
	using System.Collections.Generic;
	
	
	
	public class PvpPkLdRankMsg_82_30
	{
		public byte page;
		public byte sum;
	
		public List<PCustomDataType.PPvpLdRank> rank = new List<PCustomDataType.PPvpLdRank>();
	
		
		public PvpPkLdRankMsg_82_30()
		{
			
		}
		
		
		public static int getCode()
		{
			return 21022;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
			page = proto_util.readUByte(msdata);
			
			sum = proto_util.readUByte(msdata);
			
			// Runs after both byte reads, because the list starts in the stream where sum ends.
			PCustomDataType.PPvpLdRank.readLoop(msdata, rank);
		}

	}
}
