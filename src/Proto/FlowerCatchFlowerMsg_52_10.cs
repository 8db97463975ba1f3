using UnityEngine;
using System.IO;
namespace Proto
{
	/// <summary>
	/// Reply to using a flower item. The code is 52*256+10 = 13322.
	/// </summary>
	public class FlowerCatchFlowerMsg_52_10
	{
		/// <summary>
		/// 错误码
		/// <para> 1.物品数量不足 </para>
		/// </summary>
		public ushort code;
		/// <summary>
		/// 道具id
		/// </summary>
		public uint goodsId;
	
		public FlowerCatchFlowerMsg_52_10(){
		}
		
		public static int getCode() {
			return 13322;
		}
		
		/// <summary>
		/// The code is read before the four-byte goods id.
		/// </summary>
		public void read(MemoryStream msdata){
			code = proto_util.readUShort(msdata);
			goodsId = proto_util.readUInt(msdata);
		}
	}
}
