using UnityEngine;
using System.IO;
namespace Proto
{
	/// <summary>
	/// Reply to refreshing a shop. The code is 5*256+11 = 1291.
	/// </summary>
	public class GoodsRefreshShopMsg_5_11
	{
		/// <summary>
		/// 错误码
		/// <para> 1.次数不足 </para>
		/// </summary>
		public ushort code;
		/// <summary>
		/// 商店类型
		/// <para> 1.金币商店 </para>
		/// <para> 2.元宝商店 </para>
		/// <para> 3.帮贡商店 </para>
		/// <para> 4.积分商店 </para>
		/// <para> 5.铜钱商店 </para>
		/// <para> 6.狩猎积分商店 </para>
		/// <para> 7.商城限时钻石购买 </para>
		/// <para> 8.商城限次钻石购买 </para>
		/// <para> 9.商城限时绑钻购买 </para>
		/// <para> 10.商城限次绑钻购买 </para>
		/// <para> 11.宠物商店 </para>
		/// <para> 12.皇陵战功商店 </para>
		/// </summary>
		public byte type;
	
		public GoodsRefreshShopMsg_5_11(){
		}
		
		public static int getCode() {
			return 1291;
		}
		
		/// <summary>
		/// The code is read before the shop type, in wire order. Swapping the two reads would shift
		/// every later byte.
		/// </summary>
		public void read(MemoryStream msdata){
			code = proto_util.readUShort(msdata);
			type = proto_util.readUByte(msdata);
		}
	}
}
