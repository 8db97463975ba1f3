/*
 * Decodes the blacklist removal reply as a ushort code followed by the ulong roleId it concerns.
 */
using System.IO;
using UnityEngine;

namespace Proto {
	public class RelationDeleteBlackMsg_7_11 {
		public ushort code;		//返回码
		public ulong roleId;		//角色ID

		public RelationDeleteBlackMsg_7_11 () {
		}

		public static int getCode() {
			return 1803;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort (msdata);
			roleId = proto_util.readULong (msdata);
		}
	}
}
