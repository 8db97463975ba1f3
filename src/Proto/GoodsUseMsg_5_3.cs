using UnityEngine;
using System.IO;
using System.Collections.Generic;
namespace Proto
{
	/// <summary>
	/// Reply to using an item, with any bonus goods given. The code is 5*256+3 = 1283.
	/// </summary>
	public class GoodsUseMsg_5_3
	{
		/// <summary>
		/// 错误码
		/// <para> 1.道具不存在 </para>
		/// </summary>
		public ushort code;
		/// <summary>
		/// 使用的物品
		/// </summary>
		public uint id;
		/// <summary>
		/// 剩余数量
		/// </summary>
		public ushort restCount;
		/// <summary>
		/// 额外赠送的道具
		/// </summary>
		public List<PCustomDataType.PKeyValue> rewardGoods=new List<PCustomDataType.PKeyValue>();
	
		public GoodsUseMsg_5_3(){
		}
		
		public static int getCode() {
			return 1283;
		}
		
		/// <summary>
		/// The fixed 8 bytes (code, id, restCount) precede the reward list. An empty list still
		/// carries its count prefix.
		/// </summary>
		public void read(MemoryStream msdata){
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
			restCount = proto_util.readUShort(msdata);
			PCustomDataType.PKeyValue.readLoop(msdata,rewardGoods);
		}
	}
}
