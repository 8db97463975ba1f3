using UnityEngine;
using System.IO;
namespace Proto
{
	/// <summary>
	/// Reply to presenting flowers. The code is 52*256+3 = 13315.
	/// </summary>
	public class FlowerPresentMsg_52_3
	{
		/// <summary>
		/// 错误码
		/// <para> 1.&gt;红颜榜排名 </para>
		/// <para> 2.指定花朵不足 </para>
		/// <para> 3.不在世界频道 </para>
		/// <para> 4.不在赠送时间范围内 </para>
		/// <para> 5.花朵类型错误 </para>
		/// </summary>
		public ushort code;
	
		public FlowerPresentMsg_52_3(){
		}
		
		public static int getCode() {
			return 13315;
		}
		
		/// <summary>
		/// The listed values 1 to 5 are failures.
		/// </summary>
		public void read(MemoryStream msdata){
			code = proto_util.readUShort(msdata);
		}
	}
}
