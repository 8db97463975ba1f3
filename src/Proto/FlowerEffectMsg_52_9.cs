using UnityEngine;
using System.IO;
using System.Collections.Generic;
namespace Proto
{
	/// <summary>
	/// Broadcast for the flower-gift effect. The code is 52*256+9 = 13321.
	/// </summary>
	public class FlowerEffectMsg_52_9
	{
		/// <summary>
		/// 动画效果id
		/// </summary>
		public uint effectId;
		/// <summary>
		/// 花朵类型
		/// </summary>
		public byte type;
		/// <summary>
		/// 花朵数量
		/// </summary>
		public uint num;
		/// <summary>
		/// 送花人id
		/// </summary>
		public ulong sendId;
		/// <summary>
		/// 送花人名字
		/// </summary>
		public string sendName=string.Empty;
		/// <summary>
		/// 接花人id
		/// </summary>
		public ulong recvId;
		/// <summary>
		/// 接花人名字
		/// </summary>
		public string recvName=string.Empty;
		/// <summary>
		/// 送花祝福语
		/// </summary>
		public string words=string.Empty;
		/// <summary>
		/// 大额花祝福图纸奖励
		/// </summary>
		public byte bigFlower;
		/// <summary>
		/// 奖励物品
		/// </summary>
		public List<PCustomDataType.PKeyValue> awardGoods=new List<PCustomDataType.PKeyValue>();
	
		public FlowerEffectMsg_52_9(){
		}
		
		public static int getCode() {
			return 13321;
		}
		
		/// <summary>
		/// The order is effectId, type, num, sendId, sendName, recvId, recvName, words, bigFlower,
		/// then awardGoods. The strings are variable length, so every read after the first string
		/// depends on the earlier ones consuming exactly their bytes.
		/// </summary>
		public void read(MemoryStream msdata){
			effectId = proto_util.readUInt(msdata);
			type = proto_util.readUByte(msdata);
			num = proto_util.readUInt(msdata);
			sendId = proto_util.readULong(msdata);
			sendName = proto_util.readString(msdata);
			recvId = proto_util.readULong(msdata);
			recvName = proto_util.readString(msdata);
			words = proto_util.readString(msdata);
			bigFlower = proto_util.readUByte(msdata);
			PCustomDataType.PKeyValue.readLoop(msdata,awardGoods);
		}
	}
}
