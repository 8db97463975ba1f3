/*
 * Decodes message 1308, an attribute update, into key-value entries that PKeyValue.readLoop reads
 * from the stream.
 */
using System.Collections.Generic;
namespace Proto{
	public class GoodsAttrFruitUpdateMsg_5_28{//秘境法宝属性丹信息更新消息
		public List<PCustomDataType.PKeyValue> list = new List<PCustomDataType.PKeyValue>();
		//@see PKeyValue 更改的属性
		
		public static int getCode(){
			return 1308;
		}
		
		public void read(System.IO.MemoryStream msdata){
			PCustomDataType.PKeyValue.readLoop(msdata, list);
		}
		
	}

}
