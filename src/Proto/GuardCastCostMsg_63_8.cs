/*
 * Decodes a message consisting solely of a PGuardCastCost list, which its readLoop appends to from
 * the stream.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;

namespace Proto {
	public class GuardCastCostMsg_63_8 {
		public List<PCustomDataType.PGuardCastCost> list = new List<PCustomDataType.PGuardCastCost>();		// 已消耗的附加属性条目

		public GuardCastCostMsg_63_8 () {
		}

		public static int getCode() {
			return 16136;
		}

		public void read(MemoryStream msdata) {
			PCustomDataType.PGuardCastCost.readLoop (msdata, list);
		}
	}
}
