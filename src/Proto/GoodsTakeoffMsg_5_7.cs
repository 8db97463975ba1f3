using UnityEngine;
using System.IO;
namespace Proto
{
	/// <summary>
	/// Reply to unequipping an item. The code is 5*256+7 = 1287.
	/// </summary>
	public class GoodsTakeoffMsg_5_7
	{
		/// <summary>
		/// 错误码
		/// <para> 1.装备位为空 </para>
		/// <para> 2.背包已满 </para>
		/// </summary>
		public ushort code;
	
		public GoodsTakeoffMsg_5_7(){
		}
		
		public static int getCode() {
			return 1287;
		}
		
		/// <summary>
		/// Code 2 means the bag was full.
		/// </summary>
		public void read(MemoryStream msdata){
			code = proto_util.readUShort(msdata);
		}
	}
}
