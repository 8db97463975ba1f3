/*
 * Decodes the train reply: code, id and the isAuto flag, then two key-value lists, value before
 * talent.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;

namespace Proto {
	public class MountTrainMsg_66_5 {
		public ushort code;		//错误码
		public uint id;		//坐骑ID
		public bool isAuto;		//是否是一键成长

		//以下:  属性集合 key:类型，value:随机值
		public List<PCustomDataType.PKeyValue> value = new List<PCustomDataType.PKeyValue>();		//属性集合 key:类型，value:随机值
		public List<PCustomDataType.PKeyValue> talent = new List<PCustomDataType.PKeyValue>();		//资质集合 key:类型，value:随机值

		public MountTrainMsg_66_5 () {
		}

		public static int getCode() {
			return 16901;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort (msdata);
			id = proto_util.readUInt (msdata);
			isAuto = proto_util.readBool (msdata);
			// Both lists share the PKeyValue layout, so reading them in the other order would
			// silently swap attribute and talent entries.
			PCustomDataType.PKeyValue.readLoop (msdata, value);
			PCustomDataType.PKeyValue.readLoop (msdata, talent);
		}
	}
}
