/*
 * Decodes the delete reply: a ushort code, whose comment gives values 1 and 2, then the ulong
 * roleId.
 */
using System.IO;
using UnityEngine;

namespace Proto {
	public class RelationDeleteMsg_7_6 {
		public ushort code;		//1成功 2在被删人的好友列表里为申请状态
		public ulong roleId;		//角色ID

		public RelationDeleteMsg_7_6 () {
		}

		public static int getCode() {
			return 1798;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort (msdata);
			roleId = proto_util.readULong (msdata);
		}
	}
}
