/*
 * Decodes combine result 1288 in a fixed order: a ushort code, then the item ID and the count as
 * uints.
 */
namespace Proto{
	public class GoodsCombineMsg_5_8{//道具合成成功
		public ushort code ;//1道具不可合成，2材料不足,3可合成道具id不存在,4是背包满了
		public uint goodsId ;//合成的道具ID
		public uint num ;//合成的数量
		
		public static int getCode(){
			return 1288;
		}
		
		public void read(System.IO.MemoryStream msdata){
				code = proto_util.readUShort(msdata) ;
				goodsId = proto_util.readUInt(msdata) ;
				num = proto_util.readUInt(msdata) ;
		}
		
	}

}
