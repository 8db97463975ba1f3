using UnityEngine;
using System.IO;
namespace Proto
{
	/// <summary>
	/// Reply to inlaying an item. The code is 50*256+3 = 12803.
	/// </summary>
	public class TiangongInlayTrumpMsg_50_3
	{
		/// <summary>
		/// 错误码
		/// <para> 1.所选法宝不存在 </para>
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
		/// 该天宫对象镶嵌法宝id
		/// </summary>
		public uint trumpId;
		/// <summary>
		/// 该天宫对象所有战力
		/// </summary>
		public uint fightPoint;
	
		public TiangongInlayTrumpMsg_50_3(){
		}
		
		public static int getCode() {
			return 12803;
		}
		
		/// <summary>
		/// Wire order is code, id, trumpId, fightPoint, which is 2+1+4+4 = 11 bytes.
		/// </summary>
		public void read(MemoryStream msdata){
			code = proto_util.readUShort(msdata);
			id = proto_util.readUByte(msdata);
			trumpId = proto_util.readUInt(msdata);
			fightPoint = proto_util.readUInt(msdata);
		}
	}
}
