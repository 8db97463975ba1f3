/*
 * Decodes a challenge result: one byte for result, then a key-value reward list filled by
 * PKeyValue.readLoop, in the order the stream holds them.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;

namespace Proto {
	public class ChallengeGodResultMsg_64_2 {
		public byte result;		// 0:战报数据 1:通关推送
		public List<PCustomDataType.PKeyValue> reward = new List<PCustomDataType.PKeyValue>();		// 奖励(仅指最终奖励)

		public ChallengeGodResultMsg_64_2 () {
		}

		public static int getCode() {
			return 16386;
		}

		public void read(MemoryStream msdata) {
			result = proto_util.readUByte (msdata);
			PCustomDataType.PKeyValue.readLoop (msdata, reward);
		}
	}
}
