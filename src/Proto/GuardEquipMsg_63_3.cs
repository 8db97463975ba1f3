/*
 * Decodes the equip reply as a ushort code then a byte guardId, where zero is described as
 * unequipping.
 */
using System.IO;
using UnityEngine;

namespace Proto {
	public class GuardEquipMsg_63_3 {
		public ushort code;		//错误码
		public byte guardId;		//装备的战灵id，0为卸下

		public GuardEquipMsg_63_3 () {
		}

		public static int getCode() {
			return 16131;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort (msdata);
			guardId = proto_util.readUByte (msdata);
		}
	}
}
