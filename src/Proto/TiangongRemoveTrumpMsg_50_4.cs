using UnityEngine;
using System.IO;
namespace Proto
{
	/// <summary>
	/// Reply to removing an inlaid item. The code is 50*256+4 = 12804.
	/// </summary>
	public class TiangongRemoveTrumpMsg_50_4
	{
		/// <summary>
		/// 错误码
		/// <para> 1.背包已满 </para>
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
		/// 该天宫对象所有战力
		/// </summary>
		public uint fightPoint;
	
		public TiangongRemoveTrumpMsg_50_4(){
		}
		
		public static int getCode() {
			return 12804;
		}
		
		/// <summary>
		/// The code comes first, then the one-byte id and the four-byte fight point.
		/// </summary>
		public void read(MemoryStream msdata){
			code = proto_util.readUShort(msdata);
			id = proto_util.readUByte(msdata);
			fightPoint = proto_util.readUInt(msdata);
		}
	}
}
