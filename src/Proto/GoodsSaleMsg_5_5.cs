using UnityEngine;
using System.IO;
namespace Proto
{
	/// <summary>
	/// Reply to selling an item, carrying the remaining count. The code is 5*256+5 = 1285.
	/// </summary>
	public class GoodsSaleMsg_5_5
	{
		/// <summary>
		/// 错误码
		/// <para> 1.物品不存在 </para>
		/// </summary>
		public ushort code;
		/// <summary>
		/// 物品id
		/// </summary>
		public uint id;
		/// <summary>
		/// 剩余数量
		/// </summary>
		public ushort restCount;
	
		public GoodsSaleMsg_5_5(){
		}
		
		public static int getCode() {
			return 1285;
		}
		
		/// <summary>
		/// The field order is code, id, then restCount, which is 2+4+2 = 8 bytes.
		/// </summary>
		public void read(MemoryStream msdata){
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
			restCount = proto_util.readUShort(msdata);
		}
	}
}
