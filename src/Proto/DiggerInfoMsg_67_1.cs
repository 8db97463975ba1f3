/*
 * Decodes a message made only of a PDiggerPos list, filled entirely by PDiggerPos.readLoop from
 * the stream.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;

namespace Proto {
	public class DiggerInfoMsg_67_1 {
		public List<PCustomDataType.PDiggerPos> list = new List<PCustomDataType.PDiggerPos>();		// 当前的坐标系

		public DiggerInfoMsg_67_1 () {
		}

		public static int getCode() {
			return 17153;
		}

		public void read(MemoryStream msdata) {
			PCustomDataType.PDiggerPos.readLoop (msdata, list);
		}
	}
}
