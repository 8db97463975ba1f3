using UnityEngine;
using System.IO;
using System.Collections.Generic;
namespace Proto
{
	/// <summary>
	/// Full state of one shop: its type, refresh cost and goods. The code is 5*256+9 = 1289.
	/// </summary>
	public class GoodsShopInfoMsg_5_9
	{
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
		/// <summary>
		/// 此商店已刷新次数
		/// </summary>
		public ushort refreshCount;
		/// <summary>
		/// 刷新所需货币类型
		/// </summary>
		public byte moneyType;
		/// <summary>
		/// 刷新所需金额
		/// </summary>
		public uint money;
		/// <summary>
		/// 商品列表
		/// </summary>
		public List<PCustomDataType.PShopItem> items=new List<PCustomDataType.PShopItem>();
	
		public GoodsShopInfoMsg_5_9(){
		}
		
		public static int getCode() {
			return 1289;
		}
		
		/// <summary>
		/// The fixed header is 1+2+1+4 = 8 bytes before the item list. The reads must keep this
		/// exact order and width, or the list is parsed from the wrong offset.
		/// </summary>
		public void read(MemoryStream msdata){
			type = proto_util.readUByte(msdata);
			refreshCount = proto_util.readUShort(msdata);
			moneyType = proto_util.readUByte(msdata);
			money = proto_util.readUInt(msdata);
			PCustomDataType.PShopItem.readLoop(msdata,items);
		}
	}
}
