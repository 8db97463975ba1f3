/*
 * Decodes a qualify-match reply consisting of a single ushort status code.
 */
using System.IO;
using UnityEngine;

namespace Proto {
	public class KingWarQualifyMatchMsg_65_5 {
		public ushort code;		//操作结果状态码

		public KingWarQualifyMatchMsg_65_5 () {
		}

		public static int getCode() {
			return 16645;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort (msdata);
		}
	}
}
