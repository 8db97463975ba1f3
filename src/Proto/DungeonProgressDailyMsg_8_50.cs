/*
 * Decodes three byte fields (type, wave, waveSum) followed by three uints (rewardN, rewardData,
 * extraParam), all in declaration order.
 */
namespace Proto
{
	using System.IO;
	
	
	
	public class DungeonProgressDailyMsg_8_50
	{
		public byte type;
		public byte wave;
		public byte waveSum;
		public uint rewardN;
		public uint rewardData;
		public uint extraParam;
	
	
		
		public DungeonProgressDailyMsg_8_50()
		{
			
		}
		
		
		public static int getCode()
		{
			return 2098;
		}
		
		
		
		/// <summary>
		/// The reads run in a fixed sequence, so changing the order or type of any one of them
		/// would misalign every value after it.
		/// </summary>
		public void read( MemoryStream msdata)
		{
			type = proto_util.readUByte(msdata);
			
			wave = proto_util.readUByte(msdata);
			
			waveSum = proto_util.readUByte(msdata);
			
			rewardN = proto_util.readUInt(msdata);
			
			rewardData = proto_util.readUInt(msdata);
			
			extraParam = proto_util.readUInt(msdata);
		}

	}
}
