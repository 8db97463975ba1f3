/*
 * Decodes isFirstFinish, grade and extraTimes as bytes, then a ushort time and a byte isDouble,
 * and after them two lists of PDrawReward. Because time sits between the byte fields, its ushort
 * read is not grouped with the others.
 */
namespace Proto
{
	using System.IO;
	using System.Collections.Generic;
	
	
	
	public class DungeonRewardMsg_8_5
	{
		public byte isFirstFinish;
		public byte grade;
		public byte extraTimes;
		public ushort time;
		public byte isDouble;
	
		public List<PCustomDataType.PDrawReward> drawGoods = new List<PCustomDataType.PDrawReward>();
		public List<PCustomDataType.PDrawReward> dropGoods = new List<PCustomDataType.PDrawReward>();
	
		
		public DungeonRewardMsg_8_5()
		{
			
		}
		
		
		public static int getCode()
		{
			return 2053;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
			isFirstFinish = proto_util.readUByte(msdata);
			
			grade = proto_util.readUByte(msdata);
			
			extraTimes = proto_util.readUByte(msdata);
			
			time = proto_util.readUShort(msdata);
			
			isDouble = proto_util.readUByte(msdata);
			
			// drawGoods and dropGoods share the same element type and reader, and only their
			// position in the stream tells them apart, so the first readLoop always fills
			// drawGoods.
			PCustomDataType.PDrawReward.readLoop(msdata, drawGoods);
			
			PCustomDataType.PDrawReward.readLoop(msdata, dropGoods);
		}

	}
}
