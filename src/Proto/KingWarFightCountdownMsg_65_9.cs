/*
 * Decodes one uint countdown value; the field comment treats zero as stopping the countdown.
 */
using System.IO;
using UnityEngine;

namespace Proto {
	public class KingWarFightCountdownMsg_65_9 {
		public uint countdown;		//战斗结束倒计时，0停止

		public KingWarFightCountdownMsg_65_9 () {
		}

		public static int getCode() {
			return 16649;
		}

		public void read(MemoryStream msdata) {
			countdown = proto_util.readUInt (msdata);
		}
	}
}
