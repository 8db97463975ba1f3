/*
 * Decodes the transmigration reply: code, uint id, byte transLvl, then the talent key-value list,
 * with the byte read before the list starts.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;

namespace Proto {
	public class MountTransMsg_66_10 {
		public ushort code;		//错误码
		public uint id;		//坐骑ID
		public byte transLvl;		//转生几级
		public List<PCustomDataType.PKeyValue> talent = new List<PCustomDataType.PKeyValue>();		//资质

		public MountTransMsg_66_10 () {
		}

		public static int getCode() {
			return 16906;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort (msdata);
			id = proto_util.readUInt (msdata);
			transLvl = proto_util.readUByte (msdata);
			PCustomDataType.PKeyValue.readLoop (msdata, talent);
		}
	}
}
