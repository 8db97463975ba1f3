/*
 * Decodes the answer-accept reply: ushort code, ulong roleId and a bool isOnline, read in that
 * order.
 */
using System.IO;
using UnityEngine;

namespace Proto {
	public class RelationAnswerAcceptMsg_7_4 {
		public ushort code;		//返回码
		public ulong roleId;		//角色ID
		public bool isOnline;		//在线离线

		public RelationAnswerAcceptMsg_7_4 () {
		}

		public static int getCode() {
			return 1796;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort (msdata);
			roleId = proto_util.readULong (msdata);
			isOnline = proto_util.readBool (msdata);
		}
	}
}
