/*
 * Decodes opponent info: group, ulong otherId, job and name, the same fields and order as the
 * match result message without its leading code.
 */
using System.IO;
using UnityEngine;

namespace Proto {
	public class KingWarQualifyVsInfoMsg_65_7 {
		public byte group;		//分组
		public ulong otherId;		//对手ID
		public byte job;		//职业
		public string name = string.Empty;		//玩家名称

		public KingWarQualifyVsInfoMsg_65_7 () {
		}

		public static int getCode() {
			return 16647;
		}

		public void read(MemoryStream msdata) {
			group = proto_util.readUByte (msdata);
			otherId = proto_util.readULong (msdata);
			job = proto_util.readUByte (msdata);
			name = proto_util.readString (msdata);
		}
	}
}
