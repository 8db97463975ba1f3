using UnityEngine;
using System.IO;
using System.Collections.Generic;
namespace Proto
{
	/// <summary>
	/// Reply to congealing a wing, with its new attributes. The code is 51*256+9 = 13065.
	/// </summary>
	public class WingCongealMsg_51_9
	{
		/// <summary>
		/// 错误码
		/// <para> 1.不是充能期 </para>
		/// <para> 2.已经满级了 </para>
		/// <para> 3.需要消耗碎片不足 </para>
		/// </summary>
		public ushort code;
		/// <summary>
		/// 冻结战力的战翼id
		/// </summary>
		public uint id;
		/// <summary>
		/// 属性列表
		/// </summary>
		public List<PCustomDataType.PKeyValue> attrList=new List<PCustomDataType.PKeyValue>();
		/// <summary>
		/// 新洗练出来的属性的增加量
		/// </summary>
		public List<uint> addList=new List<uint>();
	
		public WingCongealMsg_51_9(){
		}
		
		public static int getCode() {
			return 13065;
		}
		
		/// <summary>
		/// Two lists follow the code and id. attrList must be read before addList, since each one
		/// is length-prefixed on the stream.
		/// </summary>
		public void read(MemoryStream msdata){
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
			PCustomDataType.PKeyValue.readLoop(msdata,attrList);
			proto_util.readLoopUInt(msdata,addList);
		}
	}
}
