/*
 * Decodes a reply holding a result code and a new maximum count, read in that fixed order from the
 * stream.
 */
using System.IO;
using UnityEngine;

namespace Proto {
	public class ChallengeGodBuyCountMsg_64_3 {
		public ushort code;		//返回
		public byte countMax;		//当前 最大次数

		public ChallengeGodBuyCountMsg_64_3 () {
		}

		public static int getCode() {
			return 16387;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort (msdata);
			countMax = proto_util.readUByte (msdata);
		}
	}
}
