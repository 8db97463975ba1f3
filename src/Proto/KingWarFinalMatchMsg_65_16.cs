/*
 * Decodes a final-match reply consisting only of a ushort status code.
 */
using System.IO;
using UnityEngine;

namespace Proto {
	public class KingWarFinalMatchMsg_65_16 {
		public ushort code;		//操作状态码

		public KingWarFinalMatchMsg_65_16 () {
		}

		public static int getCode() {
			return 16656;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort (msdata);
		}
	}
}
