/*
 * Decodes the acquire reply: a ushort error code, then a PMount list, the same entry type as the
 * mount info message.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;

namespace Proto {
	public class MountGetMsg_66_2 {
		public ushort code;		//错误码
		public List<PCustomDataType.PMount> mount = new List<PCustomDataType.PMount>();		//坐骑信息集合

		public MountGetMsg_66_2 () {
		}

		public static int getCode() {
			return 16898;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort (msdata);
			PCustomDataType.PMount.readLoop (msdata, mount);
		}
	}
}
