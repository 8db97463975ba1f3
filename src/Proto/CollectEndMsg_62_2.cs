/*
 * Decodes the end-of-collect reply: code, type, two uint ids, then two key-value lists, all read
 * in this exact sequence.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;

namespace Proto {
	public class CollectEndMsg_62_2 {
		public ushort code;		//返回码
		public byte type;		//0:普通采集物 1:九龙秘窖采集物
		public uint id;		//采集物unique_id
		public uint elemId;		//采集物配置id
		public List<PCustomDataType.PKeyValue> goods = new List<PCustomDataType.PKeyValue>();	//采集获取到的物品信息
		public List<PCustomDataType.PKeyValue> other = new List<PCustomDataType.PKeyValue>();	//节日采集获取到的普通物品信息

		public CollectEndMsg_62_2 () {
		}

		public static int getCode() {
			return 15874;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort (msdata);
			type = proto_util.readUByte (msdata);
			id = proto_util.readUInt (msdata);
			elemId = proto_util.readUInt (msdata);
			// goods is read before other; both use the same PKeyValue layout, so swapping these
			// calls would put each list's entries into the wrong field.
			PCustomDataType.PKeyValue.readLoop (msdata, goods);
			PCustomDataType.PKeyValue.readLoop (msdata, other);
		}
	}
}
