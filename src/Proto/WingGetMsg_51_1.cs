using UnityEngine;
using System.IO;
namespace Proto
{
	/// <summary>
	/// Reply to getting a wing. The code is 51*256+1 = 13057.
	/// </summary>
	public class WingGetMsg_51_1
	{
		/// <summary>
		/// 错误码
		/// <para> 1.获取的翅膀不存在 </para>
		/// </summary>
		public ushort code;
		/// <summary>
		/// 翅膀id
		/// </summary>
		public byte id;
	
		public WingGetMsg_51_1(){
		}
		
		public static int getCode() {
			return 13057;
		}
		
		/// <summary>
		/// This id is one byte, while other wing replies carry a four-byte id.
		/// </summary>
		public void read(MemoryStream msdata){
			code = proto_util.readUShort(msdata);
			id = proto_util.readUByte(msdata);
		}
	}
}
