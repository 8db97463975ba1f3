/*
 * Decodes a friend level update: ulong roleId then ushort lvl, with no return code read.
 */
using System.IO;
using UnityEngine;

namespace Proto {
	public class RelationFriendsLvlMsg_7_12 {
		public ulong roleId;		//角色ID
		public ushort lvl;		//角色等级

		public RelationFriendsLvlMsg_7_12 () {
		}

		public static int getCode() {
			return 1804;
		}

		public void read(MemoryStream msdata) {
			roleId = proto_util.readULong (msdata);
			lvl = proto_util.readUShort (msdata);
		}
	}
}
