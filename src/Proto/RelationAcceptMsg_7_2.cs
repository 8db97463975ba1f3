/*
 * Decodes an accept reply consisting of one ushort return code.
 */
using System.IO;
using UnityEngine;

namespace Proto {
	public class RelationAcceptMsg_7_2 {
		public ushort code;		//返回码

		public RelationAcceptMsg_7_2 () {
		}

		public static int getCode() {
			return 1794;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort (msdata);
		}
	}
}
