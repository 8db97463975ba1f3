/*
 * Decodes final-stage info: a bool canMatch followed by the uint score and kill, read in that
 * order.
 */
using System.IO;
using UnityEngine;

namespace Proto {
	public class KingWarFinalInfoMsg_65_12 {
		public bool canMatch;		//是否可以匹配
		public uint score;		//积分
		public uint kill;		//击败次数

		public KingWarFinalInfoMsg_65_12 () {
		}

		public static int getCode() {
			return 16652;
		}

		public void read(MemoryStream msdata) {
			canMatch = proto_util.readBool (msdata);
			score = proto_util.readUInt (msdata);
			kill = proto_util.readUInt (msdata);
		}
	}
}
