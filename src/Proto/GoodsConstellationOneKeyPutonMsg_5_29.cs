/*
 * Decodes one-key equip reply 1309: a ushort result code, then key-value entries read by
 * PKeyValue.readLoop.
 */
using System.Collections.Generic;
namespace Proto{
	public class GoodsConstellationOneKeyPutonMsg_5_29{//一键法宝佩戴返回服务器
		public ushort code ;//0成功，1没法宝，2法宝等级不足
		public List<PCustomDataType.PKeyValue> list = new List<PCustomDataType.PKeyValue>();
		//@see PKeyValue 被佩戴的法宝ID列表
		
		public static int getCode(){
			return 1309;
		}
		
		public void read(System.IO.MemoryStream msdata){
				// The code comes before the entries on the wire, so this read order must be kept.
				code = proto_util.readUShort(msdata) ;
			PCustomDataType.PKeyValue.readLoop(msdata, list);
		}
		
	}

}
