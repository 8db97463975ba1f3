/*
 * Decodes decompose reply 1310, whose whole payload is a single ushort result code.
 */
namespace Proto{
	public class GoodsDoSmeltingMsg_5_30{//法宝分解返回客户端
		public ushort code ;//0法宝分解成功，1法宝等级不足，无法分解，2分解失败，3该法宝正在使用中
		
		public static int getCode(){
			return 1310;
		}
		
		public void read(System.IO.MemoryStream msdata){
				code = proto_util.readUShort(msdata) ;
		}
		
	}

}
