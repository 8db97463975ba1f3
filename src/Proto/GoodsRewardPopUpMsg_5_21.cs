/*
 * Decodes reward pop-up message 1301 from a stream as a ushort type, then a list of 64-bit
 * key-value items.
 */
using System.IO;
using System.Collections.Generic;
 					
namespace Proto
{
	public class GoodsRewardPopUpMsg_5_21
	{
		public ushort	type	=	0;//奖励弹框类型
		public List<PCustomDataType.PKeyValue64>	reward	=	new List<PCustomDataType.PKeyValue64>();//道具
		public GoodsRewardPopUpMsg_5_21(){}


		public static int getCode()
		{
			return 1301;
		}
		
		public void read(MemoryStream msdata)
		{
			// The type must be read before the item list to match the stream layout.
			type	=	proto_util.readUShort(msdata);
			PCustomDataType.PKeyValue64.readLoop(msdata,reward);
		}
	}
}
