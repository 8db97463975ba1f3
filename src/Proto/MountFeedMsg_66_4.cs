/*
 * Decodes the feed reply into code, id, a ushort lvl and a uint exp, read one after another with
 * no lists.
 */
using System.IO;
using UnityEngine;

namespace Proto {
	public class MountFeedMsg_66_4 {
		public ushort code;		//错误码
		public uint id;		//传承后的坐骑ID
		public ushort lvl;		//坐骑等级
		public uint exp;		//坐骑经验

		public MountFeedMsg_66_4 () {
		}

		public static int getCode() {
			return 16900;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort (msdata);
			id = proto_util.readUInt (msdata);
			lvl = proto_util.readUShort (msdata);
			exp = proto_util.readUInt (msdata);
		}
	}
}
