using UnityEngine;
using System.IO;
namespace Proto
{
	/// <summary>
	/// Detail of one flower record. The code is 52*256+6 = 13318.
	/// </summary>
	public class FlowerReadMsg_52_6
	{
		/// <summary>
		/// 错误码
		/// <para> 1.记录不存在 </para>
		/// </summary>
		public ushort code;
		/// <summary>
		/// 赠送时间
		/// </summary>
		public uint presentTime;
		/// <summary>
		/// 花朵类型
		/// </summary>
		public byte type;
		/// <summary>
		/// 同种类型累积赠送次数
		/// </summary>
		public ushort times;
		/// <summary>
		/// 赠送人信息
		/// </summary>
		public PCustomDataType.PFlowerRole sender=new PCustomDataType.PFlowerRole();
	
		public FlowerReadMsg_52_6(){
		}
		
		public static int getCode() {
			return 13318;
		}
		
		/// <summary>
		/// Nested sender data is read last, through its own read method, into the instance created
		/// at construction.
		/// </summary>
		public void read(MemoryStream msdata){
			code = proto_util.readUShort(msdata);
			presentTime = proto_util.readUInt(msdata);
			type = proto_util.readUByte(msdata);
			times = proto_util.readUShort(msdata);
			sender.read(msdata);
		}
	}
}
