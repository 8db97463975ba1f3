/*
 * Decodes the one-key cast reply: code, guardId and pos, then a uint list; this is the same layout
 * as the single cast reply without its type byte.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;

namespace Proto {
	public class GuardOneKeyCastMsg_63_9 {
		public ushort code;		//错误码
		public byte guardId;		//战灵id
		public byte pos;		// 强化条目位置
		public List<uint> castAddList = new List<uint>();		// 铸造的附加属性类型id

		public GuardOneKeyCastMsg_63_9 () {
		}

		public static int getCode() {
			return 16137;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort (msdata);
			guardId = proto_util.readUByte (msdata);
			pos = proto_util.readUByte (msdata);
			proto_util.readLoopUInt (msdata, castAddList);
		}
	}
}
