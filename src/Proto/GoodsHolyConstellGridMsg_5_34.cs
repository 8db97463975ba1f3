/*
 * Decodes grid info 1314 as two unsigned bytes: the usable slot count, then the maximum slot
 * count.
 */
namespace Proto{
	public class GoodsHolyConstellGridMsg_5_34{//天罡印格子信息
		public byte count ;//可用的格子数量
		public byte max ;//最大格子数量
		//提供位置有下标获取O_5_36_HCPos
		
		public static int getCode(){
			return 1314;
		}
		
		public void read(System.IO.MemoryStream msdata){
				count = proto_util.readUByte(msdata) ;
				max = proto_util.readUByte(msdata) ;
		}
		
	}

}
