/*
 * Decodes the start-of-collect reply into a ushort code, a byte type and a uint id, taken from the
 * stream in that order.
 */
using System.IO;
using UnityEngine;

namespace Proto {
	public class CollectStartMsg_62_1 {
		public ushort code;		//返回码
		public byte type;		//0:普通采集物 1:九龙秘窖采集物
		public uint id;		//采集物unique_id

		public CollectStartMsg_62_1 () {
		}

		public static int getCode() {
			return 15873;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort (msdata);
			type = proto_util.readUByte (msdata);
			id = proto_util.readUInt (msdata);
		}
	}
}
