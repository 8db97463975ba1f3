using UnityEngine;
using System.IO;
namespace Proto
{
	/// <summary>
	/// Reply to switching equipment sets. The code is 5*256+32 = 1312.
	/// </summary>
	public class GoodsSwitchEquipMsg_5_32
	{
		/// <summary>
		/// 错误码
		/// <para> 1.等级不足 </para>
		/// <para> 2.切换套数不存在 </para>
		/// <para> 3.未到装备切换冷却时间 </para>
		/// </summary>
		public ushort code;
		/// <summary>
		/// 目标套数
		/// </summary>
		public byte set;
	
		public GoodsSwitchEquipMsg_5_32(){
		}
		
		public static int getCode() {
			return 1312;
		}
		
		/// <summary>
		/// The target set is read as one byte after the ushort code.
		/// </summary>
		public void read(MemoryStream msdata){
			code = proto_util.readUShort(msdata);
			set = proto_util.readUByte(msdata);
		}
	}
}
