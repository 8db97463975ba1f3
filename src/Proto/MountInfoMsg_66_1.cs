/*
 * Decodes the visible mount list, consisting only of PMount entries appended by PMount.readLoop.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;

namespace Proto {
	public class MountInfoMsg_66_1 {
		public List<PCustomDataType.PMount> list = new List<PCustomDataType.PMount>();		//坐骑可见列表

		public MountInfoMsg_66_1 () {
		}

		public static int getCode() {
			return 16897;
		}

		public void read(MemoryStream msdata) {
			PCustomDataType.PMount.readLoop (msdata, list);
		}
	}
}
