/*
 * Decodes qualifying standing as seven scalars with no lists: score and diff are uint, while win,
 * lose, tie and crossRank are ushort, which caps each count at 65535.
 */
using System.IO;
using UnityEngine;

namespace Proto {
	public class KingWarQualifyInfoMsg_65_2 {
		public byte phase;		//当前阶段
		public uint score;		//积分
		public ushort win;		//总胜场
		public ushort lose;		//总负场
		public ushort tie;		//平场
		public uint diff;		//净资产总胜差
		public ushort crossRank;		//跨服排名

		public KingWarQualifyInfoMsg_65_2 () {
		}

		public static int getCode() {
			return 16642;
		}

		public void read(MemoryStream msdata) {
			phase = proto_util.readUByte (msdata);
			score = proto_util.readUInt (msdata);
			win = proto_util.readUShort (msdata);
			lose = proto_util.readUShort (msdata);
			tie = proto_util.readUShort (msdata);
			diff = proto_util.readUInt (msdata);
			crossRank = proto_util.readUShort (msdata);
		}
	}
}
