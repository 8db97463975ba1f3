/*
 * Decodes the evolve reply: ushort code, uint id, byte star and uint addRate, in that stream
 * order.
 */
using System.IO;
using UnityEngine;

namespace Proto {
	public class MountEvolveMsg_66_7 {
		public ushort code;		//错误码
		public uint id;		//坐骑ID
		public byte star;		//幻化后的坐骑星级
		public uint addRate;		//保级后的当前几率

		public MountEvolveMsg_66_7 () {
		}

		public static int getCode() {
			return 16903;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort (msdata);
			id = proto_util.readUInt (msdata);
			star = proto_util.readUByte (msdata);
			addRate = proto_util.readUInt (msdata);
		}
	}
}
