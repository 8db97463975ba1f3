using UnityEngine;
using System.IO;
namespace Proto
{
	/// <summary>
	/// Reply to claiming a liveness reward. The code is 53*256+3 = 13571.
	/// </summary>
	public class LivenessGetRewardMsg_53_3
	{

		/// <summary>
		/// 错误码
		/// <para> 1.奖励领取已满 </para>
		/// <para> 2.未满足领取条件 </para>
		/// <para> 3.奖励不存在 </para>
		/// </summary>
		public ushort code;
		/// <summary>
		/// 奖励配置表id
		/// </summary>
		public ushort id;
	
		public LivenessGetRewardMsg_53_3(){
		}
		
		public static int getCode() {
			return 13571;
		}
		
		/// <summary>
		/// The id is a ushort, the same width as the code.
		/// </summary>
		public void read(MemoryStream msdata){
			code = proto_util.readUShort(msdata);
			id = proto_util.readUShort(msdata);
		}
	}
}
