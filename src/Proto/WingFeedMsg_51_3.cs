using UnityEngine;
using System.IO;
using System.Collections.Generic;
namespace Proto
{
	/// <summary>
	/// Reply to feeding, with the resulting growth deltas. The code is 51*256+3 = 13059.
	/// </summary>
	public class WingFeedMsg_51_3
	{
		/// <summary>
		/// 错误码
		/// <para> 1.最大等级 </para>
		/// <para> 2.祝福物品不足 </para>
		/// </summary>
		public ushort code;
		/// <summary>
		/// 参悟后的增加量
		/// </summary>
		public List<PCustomDataType.PKeyValue> growDelta=new List<PCustomDataType.PKeyValue>();
	
		public WingFeedMsg_51_3(){
		}
		
		public static int getCode() {
			return 13059;
		}
		
		/// <summary>
		/// The list is read after the code even when the code reports a failure.
		/// </summary>
		public void read(MemoryStream msdata){
			code = proto_util.readUShort(msdata);
			PCustomDataType.PKeyValue.readLoop(msdata,growDelta);
		}
	}
}
