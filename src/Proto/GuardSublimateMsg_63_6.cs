/*
 * Decodes the sublimate reply; skillId is a uint between two byte fields, so the read order code,
 * guardId, skillId, skillLvl must be kept.
 */
using System.IO;
using UnityEngine;

namespace Proto {
	public class GuardSublimateMsg_63_6 {
		public ushort code;		//错误码
		public byte guardId;		// 战灵ID
		public uint skillId;		//技能ID
		public byte skillLvl;		// 技能等级

		public GuardSublimateMsg_63_6 () {
		}

		public static int getCode() {
			return 16134;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort (msdata);
			guardId = proto_util.readUByte (msdata);
			skillId = proto_util.readUInt (msdata);
			skillLvl = proto_util.readUByte (msdata);
		}
	}
}
