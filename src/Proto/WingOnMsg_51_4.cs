using UnityEngine;
using System.IO;
namespace Proto
{
	/// <summary>
	/// Reply carrying a success flag and an error code. The code is 51*256+4 = 13060.
	/// </summary>
	public class WingOnMsg_51_4
	{
		/// <summary>
		/// false表示没有化翅占用数据，需要继续发消息
		/// </summary>
		public bool isSucc;
		/// <summary>
		/// 错误码
		/// <para> 1.未激活翅膀 </para>
		/// <para> 2.上化翅正在养成中 </para>
		/// </summary>
		public ushort code;
	
		public WingOnMsg_51_4(){
		}
		
		public static int getCode() {
			return 13060;
		}
		
		/// <summary>
		/// The bool is read before the ushort code.
		/// </summary>
		public void read(MemoryStream msdata){
			isSucc = proto_util.readBool(msdata);
			code = proto_util.readUShort(msdata);
		}
	}
}
