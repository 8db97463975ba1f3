using UnityEngine;
using System.IO;
namespace Proto
{
	/// <summary>
	/// Reply to evolving a wing. The code is 51*256+10 = 13066.
	/// </summary>
	public class WingEvolveMsg_51_10
	{
		/// <summary>
		/// 错误码
		/// <para> 1.最大进阶等级 </para>
		/// <para> 2.进阶材料不足 </para>
		/// </summary>
		public ushort code;
		/// <summary>
		/// 战翼模板id
		/// </summary>
		public uint id;
		/// <summary>
		/// 进阶之后的等级 
		/// <para> 1.一阶 </para>
		/// <para> 2.二阶 </para>
		/// <para> 3.三阶 </para>
		/// <para> 4.四阶 </para>
		/// </summary>
		public byte evoLvl;
	
		public WingEvolveMsg_51_10(){
		}
		
		public static int getCode() {
			return 13066;
		}
		
		/// <summary>
		/// evoLvl is a single byte read after the four-byte id.
		/// </summary>
		public void read(MemoryStream msdata){
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
			evoLvl = proto_util.readUByte(msdata);
		}
	}
}
