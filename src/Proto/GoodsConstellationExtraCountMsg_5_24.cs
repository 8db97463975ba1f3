/*
 * Decodes message 1304, which carries the remaining extra operation count as a single unsigned
 * byte.
 */
namespace Proto{
	public class GoodsConstellationExtraCountMsg_5_24{//星魂额外的连续操作次数
		public byte count ;//剩余次数
		
		public static int getCode(){
			return 1304;
		}
		
		public void read(System.IO.MemoryStream msdata){
				count = proto_util.readUByte(msdata) ;
		}
		
	}

}
