/*
 * Decodes a batch delete reply consisting of one ushort return code.
 */
using System.IO;
using UnityEngine;

namespace Proto {
	public class RelationBatchDelMsg_7_16 {
		public ushort code;		//返回码

		public RelationBatchDelMsg_7_16 () {
		}

		public static int getCode() {
			return 1808;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort (msdata);
		}
	}
}
