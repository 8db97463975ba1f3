using UnityEngine;
using System.IO;
using System.Collections.Generic;
namespace Proto
{
	/// <summary>
	/// One page of flower logs. The code is 52*256+11 = 13323.
	/// </summary>
	public class FlowerFlowerLogMsg_52_11
	{
		/// <summary>
		/// 查询的鲜花记录类型
		/// <para> 1.收到的鲜花记录 </para>
		/// <para> 2.送出的鲜花记录 </para>
		/// </summary>
		public byte type;
		/// <summary>
		/// 第几页
		/// </summary>
		public byte page;
		/// <summary>
		/// 总页数
		/// </summary>
		public byte totalPage;
		/// <summary>
		/// 鲜花记录列表
		/// </summary>
		public List<PCustomDataType.PFlowerLog> list=new List<PCustomDataType.PFlowerLog>();
	
		public FlowerFlowerLogMsg_52_11(){
		}
		
		public static int getCode() {
			return 13323;
		}
		
		/// <summary>
		/// Type, page and totalPage are single bytes, which caps them at 255, followed by the log
		/// list.
		/// </summary>
		public void read(MemoryStream msdata){
			type = proto_util.readUByte(msdata);
			page = proto_util.readUByte(msdata);
			totalPage = proto_util.readUByte(msdata);
			PCustomDataType.PFlowerLog.readLoop(msdata,list);
		}
	}
}
