/*
 * Decodes the cast reply: code, then the three bytes guardId, pos and type, then a uint list read
 * by proto_util.readLoopUInt into castAddList.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;

namespace Proto {
	public class GuardCastMsg_63_7 {
		public ushort code;		//错误码
		public byte guardId;		// 战灵ID
		public byte pos;		// 铸造条目位置
		public byte type;		// 类型 1:使用战灵经验铸造 2:使用钱币铸造
		public List<uint> castAddList = new List<uint>();		// 已铸造附加属性id

		public GuardCastMsg_63_7 () {
		}

		public static int getCode() {
			return 16135;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort (msdata);
			guardId = proto_util.readUByte (msdata);
			pos = proto_util.readUByte (msdata);
			type = proto_util.readUByte (msdata);
			// The list is read last, so adding or removing a field before it shifts where the list
			// starts.
			proto_util.readLoopUInt (msdata, castAddList);
		}
	}
}
