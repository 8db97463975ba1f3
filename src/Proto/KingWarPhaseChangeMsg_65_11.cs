/*
 * Decodes a phase change as a byte phase followed by a uint score.
 */
using System.IO;
using UnityEngine;

namespace Proto {
	public class KingWarPhaseChangeMsg_65_11 {
		public byte phase;		//当前阶段
		public uint score;		//积分

		public KingWarPhaseChangeMsg_65_11 () {
		}

		public static int getCode() {
			return 16651;
		}

		public void read(MemoryStream msdata) {
			phase = proto_util.readUByte (msdata);
			score = proto_util.readUInt (msdata);
		}
	}
}
