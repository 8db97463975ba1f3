/*
 * Decodes a mount attribute update: uint id, ulong fightPoint, then the attribute block via
 * attr.read, which the field initializer makes callable.
 */
using System.IO;
using UnityEngine;

namespace Proto {
	public class MountAttrUpdateMsg_66_8 {
		public uint id;		//坐骑ID
		public ulong fightPoint;		//战力
		public PCustomDataType.PBaseAttr attr = new PCustomDataType.PBaseAttr();		//属性集合

		public MountAttrUpdateMsg_66_8 () {
		}

		public static int getCode() {
			return 16904;
		}

		public void read(MemoryStream msdata) {
			id = proto_util.readUInt (msdata);
			fightPoint = proto_util.readULong (msdata);
			attr.read (msdata);
		}
	}
}
