using UnityEngine;
using System.IO;
namespace Proto
{
	/// <summary>
	/// Reply with an error code only. getCode returns 51*256+4 = 13060.
	/// </summary>
	public class WingUpMsg_51_4
	{
		/// <summary>
		/// 错误码
		/// <para> 1.未激活翅膀 </para>
		/// <para> 2.上化翅正在养成中 </para>
		/// </summary>
		public ushort code;
	
		public WingUpMsg_51_4(){
		}
		
		public static int getCode() {
			return 13060;
		}
		
		/// <summary>
		/// The code is the only field.
		/// </summary>
		public void read(MemoryStream msdata){
			code = proto_util.readUShort(msdata);
		}
	}
}
