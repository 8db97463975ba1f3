/*
 * Decodes a live battle record: byte roleNum, uint score, then four ushort counters, kill, assist,
 * dead and hurtAdd, in that order.
 */
using System.IO;
using UnityEngine;

namespace Proto {
	public class KingWarRealRecordMsg_65_14 {
		public byte roleNum;		//积分排序排名N
		public uint score;		//积分
		public ushort kill;		//击杀次数
		public ushort assist;		//助攻次数
		public ushort dead;		//死亡次数
		/// <summary>
		/// A ten-thousandths ratio per its comment, so 250 means 2.5%.
		/// </summary>
		public ushort hurtAdd;		//伤害提高比例(万分比)

		public KingWarRealRecordMsg_65_14 () {
		}

		public static int getCode() {
			return 16654;
		}

		public void read(MemoryStream msdata) {
			roleNum = proto_util.readUByte (msdata);
			score = proto_util.readUInt (msdata);
			kill = proto_util.readUShort (msdata);
			assist = proto_util.readUShort (msdata);
			dead = proto_util.readUShort (msdata);
			hurtAdd = proto_util.readUShort (msdata);
		}
	}
}
