using UnityEngine;
using System.IO;
namespace Proto
{
	/// <summary>
	/// Reply to refreshing the recycle list. The code is 5*256+15 = 1295.
	/// </summary>
	public class GoodsRefreshRecycleMsg_5_15
	{
		/// <summary>
		/// 错误码
		/// <para> 1.次数不足 </para>
		/// <para> 2.指定物品永久或到期回收，不能刷新 </para>
		/// </summary>
		public ushort code;
	
		public GoodsRefreshRecycleMsg_5_15(){
		}
		
		public static int getCode() {
			return 1295;
		}
		
		/// <summary>
		/// Code 1 means no refreshes are left; code 2 means the item cannot be refreshed.
		/// </summary>
		public void read(MemoryStream msdata){
			code = proto_util.readUShort(msdata);
		}
	}
}
