/*
 * Decodes the one-key train reply: code, uint id, then the talent list as key-value pairs read by
 * PKeyValue.readLoop.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;

namespace Proto {
	public class MountOnekeyTrainMsg_66_11 {
		public ushort code;		//错误码
		public uint id;		//坐骑ID
		public List<PCustomDataType.PKeyValue> talent = new List<PCustomDataType.PKeyValue>();		//一键成长的资质列表key:类型，value:资质

		public MountOnekeyTrainMsg_66_11 () {
		}

		public static int getCode() {
			return 16907;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort (msdata);
			id = proto_util.readUInt (msdata);
			PCustomDataType.PKeyValue.readLoop (msdata, talent);
		}
	}
}
