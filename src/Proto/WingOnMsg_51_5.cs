using UnityEngine;
using System.IO;
namespace Proto
{
	/// <summary>
	/// Reply to a wing upgrade. The code is 51*256+5 = 13061.
	/// </summary>
	public class WingOnMsg_51_5
	{
		/// <summary>
		/// 错误码
		/// <para> 1.翅膀最大等级 </para>
		/// <para> 2.祝福物品不足 </para>
		/// </summary>
		public ushort code;
	
		public WingOnMsg_51_5(){
		}
		
		public static int getCode() {
			return 13061;
		}
		
		/// <summary>
		/// The code is the only field.
		/// </summary>
		public void read(MemoryStream msdata){
			code = proto_util.readUShort(msdata);
		}
	}
}
