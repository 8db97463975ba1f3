/*
 * Decodes a cancel-match reply consisting of a single ushort status code.
 */
using System.IO;
using UnityEngine;

namespace Proto {
	public class KingWarCancelMatchMsg_65_6 {
		public ushort code;		//操作结果状态码

		public KingWarCancelMatchMsg_65_6 () {
		}

		public static int getCode() {
			return 16646;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort (msdata);
		}
	}
}
