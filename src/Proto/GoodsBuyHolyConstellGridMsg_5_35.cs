/*
 * Decodes reply 1315 for buying a grid slot; its only payload is one ushort result code.
 */
namespace Proto{
	public class GoodsBuyHolyConstellGridMsg_5_35{//购买天罡印格子成功结果返回
		public ushort code ;//0成功，1数量不足，2无权购买
		
		public static int getCode(){
			return 1315;
		}
		
		public void read(System.IO.MemoryStream msdata){
				code = proto_util.readUShort(msdata) ;
		}
		
	}

}
