/*
 * Decodes open-box counters: a ushort times followed by a byte doubleLimitTimes, which can hold at
 * most 255.
 */
using System.IO;
using UnityEngine;

namespace Proto {
	public class DiggerOpenBoxTimesMsg_67_5 {
		public ushort times;		//开宝箱次数
		public byte doubleLimitTimes;		//可以中奖两次的次数

		public DiggerOpenBoxTimesMsg_67_5 () {
		}

		public static int getCode() {
			return 17157;
		}

		public void read(MemoryStream msdata) {
			times = proto_util.readUShort (msdata);
			doubleLimitTimes = proto_util.readUByte (msdata);
		}
	}
}
