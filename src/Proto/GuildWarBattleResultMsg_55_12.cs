using UnityEngine;
using System.IO;
using System.Collections.Generic;
namespace Proto
{
	/// <summary>
	/// Guild battle result. The code is 55*256+12 = 14092.
	/// </summary>
	public class GuildWarBattleResultMsg_55_12
	{
		/// <summary>
		/// 战斗结果
		/// <para> 1.输 </para>
		/// <para> 2.赢 </para>
		/// </summary>
		public byte result;
		/// <summary>
		/// 持续次数
		/// </summary>
		public byte times;
		/// <summary>
		/// 公会积分
		/// </summary>
		public ushort score;
		/// <summary>
		/// 公会贡献
		/// </summary>
		public ushort devotion;
		/// <summary>
		/// 奖励
		/// <para> 1.1名 </para>
		/// <para> 2.2名 </para>
		/// <para> 3.3名 </para>
		/// <para> 4.4名 </para>
		/// <para> 5.5名 </para>
		/// </summary>
		public List<PCustomDataType.PKeyValue> reward=new List<PCustomDataType.PKeyValue>();
	
		public GuildWarBattleResultMsg_55_12(){
		}
		
		public static int getCode() {
			return 14092;
		}
		
		/// <summary>
		/// result and times are bytes, score and devotion are ushorts, and the reward list comes
		/// last.
		/// </summary>
		public void read(MemoryStream msdata){
			result = proto_util.readUByte(msdata);
			times = proto_util.readUByte(msdata);
			score = proto_util.readUShort(msdata);
			devotion = proto_util.readUShort(msdata);
			PCustomDataType.PKeyValue.readLoop(msdata,reward);
		}
	}
}
