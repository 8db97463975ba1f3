/*
 * Decodes the shake-tree reply: a ushort error code, then the reward list read by
 * PKeyValue.readLoop directly after it.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;

namespace Proto {
	public class DiggerShakeTreeMsg_67_3 {
		public ushort code;		//错误码
		public List<PCustomDataType.PKeyValue> reward = new List<PCustomDataType.PKeyValue>();		// 物品信息 key:物品ID value:物品数量

		public DiggerShakeTreeMsg_67_3 () {
		}

		public static int getCode() {
			return 17155;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort (msdata);
			PCustomDataType.PKeyValue.readLoop (msdata, reward);
		}
	}
}
