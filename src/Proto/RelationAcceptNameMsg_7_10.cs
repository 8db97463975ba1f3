/*
 * Decodes a reply consisting of a single ushort return code.
 */
using System.IO;
using UnityEngine;

namespace Proto {
	public class RelationAcceptNameMsg_7_10 {
		public ushort code;		//返回码

		public RelationAcceptNameMsg_7_10 () {
		}

		public static int getCode() {
			return 1802;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort (msdata);
		}
	}
}
