/*
 * Decodes one page of final ranks; it has the same header as the qualify rank pages (page,
 * pageSum, myRank), but its list holds PKwFinalRank entries.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;

namespace Proto {
	public class KingWarFinalRankMsg_65_13 {
		public byte page;		//当前页
		public byte pageSum;		//总页数
		public ushort myRank;		//自己的排名
		public List<PCustomDataType.PKwFinalRank> list = new List<PCustomDataType.PKwFinalRank>();		//数据条目

		public KingWarFinalRankMsg_65_13 () {
		}

		public static int getCode() {
			return 16653;
		}

		public void read(MemoryStream msdata) {
			page = proto_util.readUByte (msdata);
			pageSum = proto_util.readUByte (msdata);
			myRank = proto_util.readUShort (msdata);
			PCustomDataType.PKwFinalRank.readLoop (msdata, list);
		}
	}
}
