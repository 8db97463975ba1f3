/*
 * Decodes mystery-reward state: two ushort counters, times then maxTimes, followed by a key-value
 * reward list; the counters must be read before the list.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;

namespace Proto {
	public class DiggerJoinMysteryRewardMsg_67_7 {
		public ushort times;		//神秘奖励领取次数
		public ushort maxTimes;		//神秘奖励领取次数限制
		public List<PCustomDataType.PKeyValue> reward = new List<PCustomDataType.PKeyValue>();		//物品信息 key:物品ID value:物品数量

		public DiggerJoinMysteryRewardMsg_67_7 () {
		}

		public static int getCode() {
			return 17159;
		}

		public void read(MemoryStream msdata) {
			times = proto_util.readUShort (msdata);
			maxTimes = proto_util.readUShort (msdata);
			PCustomDataType.PKeyValue.readLoop (msdata, reward);
		}
	}
}
