/*
 * Decodes gift-open reply 1305, whose only payload is one ushort result code.
 */
namespace Proto{
	public class GoodsOpenAsOneWishGiftMsg_5_25{//如意礼包开启结果返回
		public ushort code ;//0成功，1不是如意礼包
		
		public static int getCode(){
			return 1305;
		}
		
		public void read(System.IO.MemoryStream msdata){
				code = proto_util.readUShort(msdata) ;
		}
		
	}

}
