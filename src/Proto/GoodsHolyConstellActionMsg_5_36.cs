/*
 * Decodes action result 1316 in wire order: a ushort code, a byte action type, a uint item ID and
 * a byte slot position.
 */
namespace Proto{
	public class GoodsHolyConstellActionMsg_5_36{//结果返回
		public ushort code ;//0成功，1没有天罡印
		public byte actionType ;//操作类型见O_5_36
		//1装备天罡印到格子上2将格子上天罡印放到背包
		public uint id ;//天罡印ID
		/// <summary>
		/// The position is one byte, so it can hold slot indexes from 0 to 255.
		/// </summary>
		public byte pos ;//见O_5_36
		
		public static int getCode(){
			return 1316;
		}
		
		public void read(System.IO.MemoryStream msdata){
				code = proto_util.readUShort(msdata) ;
				actionType = proto_util.readUByte(msdata) ;
				id = proto_util.readUInt(msdata) ;
				pos = proto_util.readUByte(msdata) ;
		}
		
	}

}
