/*
 * Decodes reply 1313 for buying an equipment set: a ushort result code, then a looped list of byte
 * set types.
 */
using System.Collections.Generic;
namespace Proto{
	public class GoodsBuyEquipSetMsg_5_33{//购买装备组合成功
		public ushort code ;//0购买成功，1没有符合条件的装备组合，2数量不足
		public List<byte> setList = new List<byte>();//必须的组合类型
		//@see ESetType 1号时装组合，2奖励天罡印组合
		
		public static int getCode(){
			return 1313;
		}
		
		public void read(System.IO.MemoryStream msdata){
				// The wire order is fixed, so the code must be read before the set list.
				code = proto_util.readUShort(msdata) ;
			proto_util.readLoopUByte(msdata, setList);
		}
		
	}

}
