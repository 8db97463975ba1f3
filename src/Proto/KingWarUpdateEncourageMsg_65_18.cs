/*
 * Decodes one encouragement update: ulong rid, uint flower and ushort hurtAdd, a ten-thousandths
 * ratio per its comment, so 500 is 5%.
 */
using System.IO;
using UnityEngine;

namespace Proto {
	public class KingWarUpdateEncourageMsg_65_18 {
		public ulong rid;		//玩家
		public uint flower;		//鲜花数
		public ushort hurtAdd;		//人气加成万分比

		public KingWarUpdateEncourageMsg_65_18 () {
		}

		public static int getCode() {
			return 16658;
		}

		public void read(MemoryStream msdata) {
			rid = proto_util.readULong (msdata);
			flower = proto_util.readUInt (msdata);
			hurtAdd = proto_util.readUShort (msdata);
		}
	}
}
