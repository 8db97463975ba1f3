using UnityEngine;
using System.IO;
namespace Proto
{
	/// <summary>
	/// Reply to levelling up an object. The code is 50*256+2 = 12802.
	/// </summary>
	public class TiangongLvlUpMsg_50_2
	{
		/// <summary>
		/// 错误码
		/// <para> 1.对象不存在 </para>
		/// <para> 2.零件等级超过物件等级 </para>
		/// <para> 3.未达到满级没有升级丹不能直接升级 </para>
		/// <para> 4.超过物件最大等级 </para>
		/// <para> 5.没有丹药 </para>
		/// <para> 6.物品到期或消失 </para>
		/// </summary>
		public ushort code;

		/// <summary>
		/// 天宫对象id
		/// <para> 1.衣服 </para>
		/// <para> 2.武器 </para>
		/// <para> 3.首饰 </para>
		/// <para> 4.翅膀 </para>
		/// <para> 5.羽毛 </para>
		/// <para> 6.灵宝 </para>
		/// </summary>
		public byte id;
		/// <summary>
		/// 等级
		/// </summary>
		public ushort lvl;
		/// <summary>
		/// 经验
		/// </summary>
		public uint exp;
		/// <summary>
		/// 该天宫对象战力
		/// </summary>
		public uint fightPoint;
	
		public TiangongLvlUpMsg_50_2(){
		}
		
		public static int getCode() {
			return 12802;
		}
		
		/// <summary>
		/// Reads 2+1+2+4+4 = 13 bytes, in order. The level is a ushort while the id is a byte.
		/// </summary>
		public void read(MemoryStream msdata){
			code = proto_util.readUShort(msdata);
			id = proto_util.readUByte(msdata);
			lvl = proto_util.readUShort(msdata);
			exp = proto_util.readUInt(msdata);
			fightPoint = proto_util.readUInt(msdata);
		}
	}
}
