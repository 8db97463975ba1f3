/*
 * Decodes the pending friend request list, made only of PRelationApply entries filled by their
 * readLoop.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;

namespace Proto {
	public class RelationApplyListMsg_7_20 {
		public List<PCustomDataType.PRelationApply> list = new List<PCustomDataType.PRelationApply>();		//好友申请列表

		public RelationApplyListMsg_7_20 () {
		}

		public static int getCode() {
			return 1812;
		}

		public void read(MemoryStream msdata) {
			PCustomDataType.PRelationApply.readLoop (msdata, list);
		}
	}
}
