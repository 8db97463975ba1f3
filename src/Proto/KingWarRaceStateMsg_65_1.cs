/*
 * Decodes a single byte state, whose field comment lists values 0 to 3.
 */
using System.IO;
using UnityEngine;

namespace Proto {
	public class KingWarRaceStateMsg_65_1 {
		public byte state;		//赛事类型 0:无赛事 1:王者争霸赛海选赛 2:王者争霸赛总决赛 3:跨服海选赛

		public KingWarRaceStateMsg_65_1 () {
		}

		public static int getCode() {
			return 16641;
		}

		public void read(MemoryStream msdata) {
			state = proto_util.readUByte (msdata);
		}
	}
}
