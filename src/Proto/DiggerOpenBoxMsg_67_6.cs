/*
 * Decodes the open-box reply as a ushort code, a uint boxId and a key-value reward list, in that
 * order.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;

namespace Proto {
	public class DiggerOpenBoxMsg_67_6 {
		public ushort code;		//错误码
		/// <summary>
		/// Held as a uint, so the 65535 noted for the mystery box fits; read does not range-check
		/// it.
		/// </summary>
		public uint boxId;		// 开出的宝箱Id:  65535:为神秘宝箱
		public List<PCustomDataType.PKeyValue> reward = new List<PCustomDataType.PKeyValue>();		//没开出宝箱，则增加的物品 key:物品ID value:物品数量

		public DiggerOpenBoxMsg_67_6 () {
		}

		public static int getCode() {
			return 17158;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort (msdata);
			boxId = proto_util.readUInt (msdata);
			PCustomDataType.PKeyValue.readLoop (msdata, reward);
		}
	}
}
