/*
 * Decodes a message holding only a PKwFinalActor list, appended by that type's readLoop in stream
 * order.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;

namespace Proto {
	public class KingWarEncourageInfoMsg_65_17 {
		public List<PCustomDataType.PKwFinalActor> list = new List<PCustomDataType.PKwFinalActor>();		//排序后的信息集合

		public KingWarEncourageInfoMsg_65_17 () {
		}

		public static int getCode() {
			return 16657;
		}

		public void read(MemoryStream msdata) {
			PCustomDataType.PKwFinalActor.readLoop (msdata, list);
		}
	}
}
