using UnityEngine;
using System.IO;
namespace Proto
{
	/// <summary>
	/// Reply to feeding a wing. The code is 51*256+2 = 13058.
	/// </summary>
	public class WingFeedMsg_51_2
	{
		/// <summary>
		/// false表示没有羽化占用数据，需要继续发消息
		/// </summary>
		public bool isSucc;
		/// <summary>
		/// 错误码
		/// <para> 1.最大等级 </para>
		/// <para> 2.经验不足 </para>
		/// <para> 3.羽化正在养成中 </para>
		/// </summary>
		public ushort code;
	
		public WingFeedMsg_51_2(){
		}
		
		public static int getCode() {
			return 13058;
		}
		
		/// <summary>
		/// The bool precedes the error code on the wire.
		/// </summary>
		public void read(MemoryStream msdata){
			isSucc = proto_util.readBool(msdata);
			code = proto_util.readUShort(msdata);
		}
	}
}
