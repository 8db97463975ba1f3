/*
 * Decodes guard info: the byte equippedId is read first, then the active guard list is built by
 * PGuard.readLoop from the stream.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;

namespace Proto {
	public class GuardInfoMsg_63_1 {
		public byte equippedId;		// 1:把战灵0为不装备
		public List<PCustomDataType.PGuard> activeList = new List<PCustomDataType.PGuard>();		// 已激活战灵列表

		public GuardInfoMsg_63_1 () {
		}

		public static int getCode() {
			return 16129;
		}

		public void read(MemoryStream msdata) {
			equippedId = proto_util.readUByte (msdata);
			PCustomDataType.PGuard.readLoop (msdata, activeList);
		}
	}
}
