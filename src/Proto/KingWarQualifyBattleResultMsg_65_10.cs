/*
 * Decodes a qualifying battle result: byte result, ushort win and times, bool isScoreInc, uint
 * score, then the item reward list, all in strict stream order.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;

namespace Proto {
	public class KingWarQualifyBattleResultMsg_65_10 {
		public byte result;		//比赛结果：0胜 1负 2平
		public ushort win;		//本轮排名胜场
		public ushort times;		//比赛总场次
		public bool isScoreInc;		//积分是否有变化
		public uint score;		//积分
		public List<PCustomDataType.PKeyValue> itemReward = new List<PCustomDataType.PKeyValue>();		//物品奖励

		public KingWarQualifyBattleResultMsg_65_10 () {
		}

		public static int getCode() {
			return 16650;
		}

		public void read(MemoryStream msdata) {
			result = proto_util.readUByte (msdata);
			win = proto_util.readUShort (msdata);
			times = proto_util.readUShort (msdata);
			// isScoreInc precedes score, and score is read whatever the flag holds, so callers
			// decide whether to use it.
			isScoreInc = proto_util.readBool (msdata);
			score = proto_util.readUInt (msdata);
			PCustomDataType.PKeyValue.readLoop (msdata, itemReward);
		}
	}
}
