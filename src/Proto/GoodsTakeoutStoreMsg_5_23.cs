using UnityEngine;
using System.IO;
namespace Proto
{
	/// <summary>
	/// Reply to taking goods out of storage. The code is 5*256+23 = 1303.
	/// </summary>
	public class GoodsTakeoutStoreMsg_5_23
	{
		/// <summary>
		/// 错误码
		/// <para> 1.即将超过角色背包容量限制 </para>
		/// <para> 2.物品不存在 </para>
		/// </summary>
		public ushort code;
	
		public GoodsTakeoutStoreMsg_5_23(){
		}
		
		public static int getCode() {
			return 1303;
		}
		
		/// <summary>
		/// The error code is the whole payload.
		/// </summary>
		public void read(MemoryStream msdata){
			code = proto_util.readUShort(msdata);
		}
	}
}
