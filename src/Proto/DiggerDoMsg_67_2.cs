/*
 * Decodes the dig reply: a ushort error code, the uint goods count, then the per-point
 * PDiggerTreasure entries appended to list by their readLoop.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;

namespace Proto {
	public class DiggerDoMsg_67_2 {
		public ushort code;		//错误码
		public uint goods;		// 挖宝所需物品数量
		public List<PCustomDataType.PDiggerTreasure> list = new List<PCustomDataType.PDiggerTreasure>();		//每个点的情况

		public DiggerDoMsg_67_2 () {
		}

		public static int getCode() {
			return 17154;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort (msdata);
			goods = proto_util.readUInt (msdata);
			PCustomDataType.PDiggerTreasure.readLoop (msdata, list);
		}
	}
}
