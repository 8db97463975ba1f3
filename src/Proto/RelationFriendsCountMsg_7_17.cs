/*
 * Decodes friend counts as two ushorts, nowCount then maxCount, so each is at most 65535.
 */
using System.IO;
using UnityEngine;

namespace Proto {
	public class RelationFriendsCountMsg_7_17 {
		public ushort nowCount;		//当前好友数量
		public ushort maxCount;		//最大好友数量

		public RelationFriendsCountMsg_7_17 () {
		}

		public static int getCode() {
			return 1809;
		}

		public void read(MemoryStream msdata) {
			nowCount = proto_util.readUShort (msdata);
			maxCount = proto_util.readUShort (msdata);
		}
	}
}
