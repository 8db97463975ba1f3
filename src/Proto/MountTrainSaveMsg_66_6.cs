/*
 * Decodes the train-save reply: code, uint id and a single key-value list; it lacks the isAuto
 * flag and talent list of the train reply.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;

namespace Proto {
	public class MountTrainSaveMsg_66_6 {
		public ushort code;		//错误码
		public uint id;		//坐骑ID
		public List<PCustomDataType.PKeyValue> value = new List<PCustomDataType.PKeyValue>();		//属性集合 key:类型，value:随机值

		public MountTrainSaveMsg_66_6 () {
		}

		public static int getCode() {
			return 16902;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort (msdata);
			id = proto_util.readUInt (msdata);
			PCustomDataType.PKeyValue.readLoop (msdata, value);
		}
	}
}
