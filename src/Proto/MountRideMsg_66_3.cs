using System.IO;
using UnityEngine;

namespace Proto {
	/// <summary>
	/// Ride reply. It carries both the new mount id and the previous mount id.
	/// </summary>
	public class MountRideMsg_66_3 {
		public ushort code;		//错误码
		public uint id;		//当前坐骑ID
		public byte grade;		//坐骑阶级
		public uint oldId;		//之前坐骑Id

		public MountRideMsg_66_3 () {
		}

		/// <summary>
		/// 66 * 256 + 3 = 16899.
		/// </summary>
		public static int getCode() {
			return 16899;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort (msdata);
			id = proto_util.readUInt (msdata);
			grade = proto_util.readUByte (msdata);
			oldId = proto_util.readUInt (msdata);
		}
	}
}
