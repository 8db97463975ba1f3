/*
 * Decodes the upgrade reply into code, guardId and lvl; lvl is a byte, so levels above 255 cannot
 * be carried.
 */
using System.IO;
using UnityEngine;

namespace Proto {
	public class GuardUpgradeMsg_63_4 {
		public ushort code;		//错误码
		public byte guardId;		//战灵id
		public byte lvl;		//战灵等级

		public GuardUpgradeMsg_63_4 () {
		}

		public static int getCode() {
			return 16132;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort (msdata);
			guardId = proto_util.readUByte (msdata);
			lvl = proto_util.readUByte (msdata);
		}
	}
}
