/*
 * Decodes the match result: code, group, ulong otherId, job and a name string; the string is read
 * last and replaces the empty default.
 */
using System.IO;
using UnityEngine;

namespace Proto {
	public class KingWarQualifyMatchResultMsg_65_7 {
		public ushort code;		//操作结果状态码
		public byte group;		//分组
		public ulong otherId;		//对手ID
		public byte job;		//职业
		public string name = string.Empty;		//玩家名称

		public KingWarQualifyMatchResultMsg_65_7 () {
		}

		public static int getCode() {
			return 16647;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort (msdata);
			group = proto_util.readUByte (msdata);
			otherId = proto_util.readULong (msdata);
			job = proto_util.readUByte (msdata);
			name = proto_util.readString (msdata);
		}
	}
}
