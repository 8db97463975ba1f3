/*
 * Decodes the full activity state: the current value, the ids of claimed rewards, and the
 * per-event records, read in that order.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
namespace Proto
{
	public class LivenessInfoMsg_53_1
	{
		/// <summary>
		/// 当前活跃度
		/// </summary>
		public ushort value;
		/// <summary>
		/// 已领取奖励列表
		/// </summary>
		public List<ushort> rewardInfo=new List<ushort>();
		/// <summary>
		/// 常规活跃度事件信息
		/// </summary>
		public List<PCustomDataType.PLiveness> info=new List<PCustomDataType.PLiveness>();
	
		public LivenessInfoMsg_53_1(){
		}
		
		public static int getCode() {
			return 13569;
		}
		
		public void read(MemoryStream msdata){
			value = proto_util.readUShort(msdata);
			// Claimed reward ids arrive as a list of unsigned 16-bit values, which readLoopUShort
			// fills.
			proto_util.readLoopUShort(msdata,rewardInfo);
			PCustomDataType.PLiveness.readLoop(msdata,info);
		}
	}
}
