/*
 * Decodes message 1306 from a stream as a ushort code, then a list of key-value pairs.
 */
using System.IO;
using System.Collections.Generic;
 					
namespace Proto
{
	public class GoodsShowWishGiftGoodsMsg_5_26
	{
		public ushort	code	=	0;
		public List<PCustomDataType.PKeyValue>	list	=	new List<PCustomDataType.PKeyValue>();
		public GoodsShowWishGiftGoodsMsg_5_26(){}


		public static int getCode()
		{
			return 1306;
		}
		
		public void read(MemoryStream msdata)
		{
			// The code must be read before the list to match the stream layout.
			code	=	proto_util.readUShort(msdata);
			PCustomDataType.PKeyValue.readLoop(msdata,list);
		}
	}
}
