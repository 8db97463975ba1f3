/*
 * Decodes a record update made solely of a PKwUpdate list, filled by that type's readLoop.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;

namespace Proto {
	public class KingWarRecordUpdateMsg_65_15 {
		public List<PCustomDataType.PKwUpdate> info = new List<PCustomDataType.PKwUpdate>();		//更新信息:0,4:阵营里得分最高10名列表,1:阵营里鲜花最高10名列表,3:阵营内累计助攻最高10名列表,5:阵营里暗恋加成最高10名列表

		public KingWarRecordUpdateMsg_65_15 () {
		}

		public static int getCode() {
			return 16655;
		}

		public void read(MemoryStream msdata) {
			PCustomDataType.PKwUpdate.readLoop (msdata, info);
		}
	}
}
