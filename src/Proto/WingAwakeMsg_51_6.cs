using UnityEngine;
using System.IO;
namespace Proto
{
	/// <summary>
	/// Reply to awakening a wing. The code is 51*256+6 = 13062.
	/// </summary>
	public class WingAwakeMsg_51_6
	{
		/// <summary>
		/// 战翼模板id
		/// </summary>
		public uint id;
		/// <summary>
		/// true,up;false,down
		/// </summary>
		public bool isUp;
		/// <summary>
		/// 新增祝福值
		/// </summary>
		public uint awakeBless;
		/// <summary>
		/// 错误码
		/// <para> 1.没有资质丹 </para>
		/// <para> 2.已达到最大觉醒值 </para>
		/// <para> 3.祝福值不足，不能突破 </para>
		/// </summary>
		public ushort code;
	
		public WingAwakeMsg_51_6(){
		}
		
		public static int getCode() {
			return 13062;
		}
		
		/// <summary>
		/// Unlike most replies here, the error code is read last, after id, isUp and awakeBless.
		/// The read order follows the wire, not the field layout.
		/// </summary>
		public void read(MemoryStream msdata){
			id = proto_util.readUInt(msdata);
			isUp = proto_util.readBool(msdata);
			awakeBless = proto_util.readUInt(msdata);
			code = proto_util.readUShort(msdata);
		}
	}
}
