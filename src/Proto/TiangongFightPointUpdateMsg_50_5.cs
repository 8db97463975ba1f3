using UnityEngine;
using System.IO;
namespace Proto
{
	/// <summary>
	/// Pushes the updated fight point of one object. The code is 50*256+5 = 12805.
	/// </summary>
	public class TiangongFightPointUpdateMsg_50_5
	{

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
	
		public TiangongFightPointUpdateMsg_50_5(){
		}
		
		public static int getCode() {
			return 12805;
		}
		
		/// <summary>
		/// The id is one byte and the fight point is four, in that order.
		/// </summary>
		public void read(MemoryStream msdata){
			id = proto_util.readUByte(msdata);
			fightPoint = proto_util.readUInt(msdata);
		}
	}
}
