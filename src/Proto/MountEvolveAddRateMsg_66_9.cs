/*
 * Decodes a list of key-value pairs, mount id to current rate per the field comment, read by
 * PKeyValue.readLoop.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;

namespace Proto {
	public class MountEvolveAddRateMsg_66_9 {
		public List<PCustomDataType.PKeyValue> list = new List<PCustomDataType.PKeyValue>();		//key:坐骑ID value:坐骑当前幻化几率

		public MountEvolveAddRateMsg_66_9 () {
		}

		public static int getCode() {
			return 16905;
		}

		public void read(MemoryStream msdata) {
			PCustomDataType.PKeyValue.readLoop (msdata, list);
		}
	}
}
