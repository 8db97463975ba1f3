/*
 * Decodes an in-map list of PKwQualifyRank entries, without the page header fields that the paged
 * rank message reads.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;

namespace Proto {
	public class KingWarQualifyRankInMapMsg_65_22 {
		public List<PCustomDataType.PKwQualifyRank> list = new List<PCustomDataType.PKwQualifyRank>();		//数据条目

		public KingWarQualifyRankInMapMsg_65_22 () {
		}

		public static int getCode() {
			return 16662;
		}

		public void read(MemoryStream msdata) {
			PCustomDataType.PKwQualifyRank.readLoop (msdata, list);
		}
	}
}
