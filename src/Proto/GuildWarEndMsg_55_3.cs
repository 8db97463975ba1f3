using UnityEngine;
using System.IO;
namespace Proto
{
	/// <summary>
	/// Guild war end notice. The code is 55*256+3 = 14083.
	/// </summary>
	public class GuildWarEndMsg_55_3
	{
		/// <summary>
		/// 活动结束类型
		/// <para> 1.进入才会协议才会等级不足 </para>
		/// <para> 2.活动时间到 </para>
		/// </summary>
		public byte type;
	
		public GuildWarEndMsg_55_3(){
		}
		
		public static int getCode() {
			return 14083;
		}
		
		/// <summary>
		/// The end type is one byte.
		/// </summary>
		public void read(MemoryStream msdata){
			type = proto_util.readUByte(msdata);
		}
	}
}
