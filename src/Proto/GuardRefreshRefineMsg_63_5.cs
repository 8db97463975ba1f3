/*
 * Decodes the refine-refresh reply: a ushort code, the bytes guardId and pos, then the attribute
 * type ids appended to attrIds by readLoopUInt.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;

namespace Proto {
	public class GuardRefreshRefineMsg_63_5 {
		public ushort code;		//错误码
		public byte guardId;		//战灵ID
		public byte pos;		//洗练条目位置
		public List<uint> attrIds = new List<uint>();		//洗练属性类型Id列表

		public GuardRefreshRefineMsg_63_5 () {
		}

		public static int getCode() {
			return 16133;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort (msdata);
			guardId = proto_util.readUByte (msdata);
			pos = proto_util.readUByte (msdata);
			proto_util.readLoopUInt (msdata, attrIds);
		}
	}
}
