using UnityEngine;
using System.IO;
namespace Proto
{
	/// <summary>
	/// Reply to equipping an item. The code is 5*256+6 = 1286.
	/// </summary>
	public class GoodsPutonMsg_5_6
	{
		/// <summary>
		/// 错误码
		/// <para> 1.等级不足 </para>
		/// <para> 2.不是可穿戴物品 </para>
		/// <para> 3.背包中不存在该装备 </para>
		/// </summary>
		public ushort code;
	
		public GoodsPutonMsg_5_6(){
		}
		
		public static int getCode() {
			return 1286;
		}
		
		/// <summary>
		/// Reads just the ushort error code; the listed values 1 to 3 are failures.
		/// </summary>
		public void read(MemoryStream msdata){
			code = proto_util.readUShort(msdata);
		}
	}
}
