/*
 * Decodes the activation reply as a ushort code followed by the byte guardId, read in that order.
 */
using System.IO;
using UnityEngine;

namespace Proto {
	public class GuardActiveMsg_63_2 {
		public ushort code;		//错误码
		public byte guardId;		//从1开始

		public GuardActiveMsg_63_2 () {
		}

		public static int getCode() {
			return 16130;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort (msdata);
			guardId = proto_util.readUByte (msdata);
		}
	}
}
