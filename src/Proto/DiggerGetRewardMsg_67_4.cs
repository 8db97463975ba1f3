/*
 * Decodes a reply whose only content is a ushort error code.
 */
using System.IO;
using UnityEngine;

namespace Proto {
	public class DiggerGetRewardMsg_67_4 {
		public ushort code;		//错误码

		public DiggerGetRewardMsg_67_4 () {
		}

		public static int getCode() {
			return 17156;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort (msdata);
		}
	}
}
