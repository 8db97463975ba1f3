/*
 * Decodes one-key decompose reply 1311 the same way as 5_30, reading one ushort code.
 */
namespace Proto{
	public class GoodsOneKeySmeltingMsg_5_31{//与5_30相同
		public ushort code ;//0法宝分解成功，1法宝等级不足，无法分解，2分解失败
		
		public static int getCode(){
			return 1311;
		}
		
		public void read(System.IO.MemoryStream msdata){
				code = proto_util.readUShort(msdata) ;
		}
		
	}

}
