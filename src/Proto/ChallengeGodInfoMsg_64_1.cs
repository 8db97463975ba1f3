/*
 * Decodes the challenge info message: after a checksum check, read fills the scalar fields in
 * stream order, then the defender and kill-report lists through their readLoop helpers.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;

namespace Proto {
	public class ChallengeGodInfoMsg_64_1 {
		public ushort code;		// 错误码
		public byte layer;		// 神挑层数
		public byte curLayer;		// 可挑战层数
		public byte count;		// 剩余次数
		public byte countMax;		// 最大挑战次数
		public ushort buffAdd;		// 购买的属性系数
		public ushort passNum;		// 前一天用户通关了本层

		//以下:  防守过本层的人真是信息
		public List<PCustomDataType.PChallengeGodRole> defendRole = new List<PCustomDataType.PChallengeGodRole>();		// 防守过本层的人真是信息
		public List<PCustomDataType.PFirstKiller> firstKiller = new List<PCustomDataType.PFirstKiller>();		//本层的击杀播报(无该层则返回空即可)

		public ChallengeGodInfoMsg_64_1 () {
		}

		public static int getCode() {
			return 16385;
		}

		public void read(MemoryStream msdata) {
			// On a failed checksum, read returns without reading any field, so each field keeps
			// its previous value (zero on a new instance) and the lists stay as they were.
			if (!proto_util.IsChecksumValid (msdata)) {
				return;
			}
			code = proto_util.readUShort (msdata);
			layer = proto_util.readUByte (msdata);
			curLayer = proto_util.readUByte (msdata);
			count = proto_util.readUByte (msdata);
			countMax = proto_util.readUByte (msdata);
			buffAdd = proto_util.readUShort (msdata);
			passNum = proto_util.readUShort (msdata);
			PCustomDataType.PChallengeGodRole.readLoop (msdata, defendRole);
			PCustomDataType.PFirstKiller.readLoop (msdata, firstKiller);
		}
	}
}
