/*
 * Decodes server message 1307 into a list of key-value attribute entries, filled by
 * PKeyValue.readLoop from the stream.
 */
using System.Collections.Generic;
namespace Proto{
	public class GoodsAttrFruitMsg_5_27{//法宝升级属性丹，服务器返回客户端结果
		public List<PCustomDataType.PKeyValue> list = new List<PCustomDataType.PKeyValue>();
		//@see PKeyValue 属性
		
		public static int getCode(){
			return 1307;
		}
		
		public void read(System.IO.MemoryStream msdata){
			PCustomDataType.PKeyValue.readLoop(msdata, list);
		}
		
	}

}
