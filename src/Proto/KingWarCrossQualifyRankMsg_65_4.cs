/*
 * Decodes one page of cross-server qualify ranks: page and pageSum bytes, myRank as a ushort, then
 * the PCrossKwQualifyRank entries; this header must be read before the list.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;

namespace Proto {
	public class KingWarCrossQualifyRankMsg_65_4 {
		public byte page;		//当前页
		public byte pageSum;		//总页数
		public ushort myRank;		//自己的跨服排名
		public List<PCustomDataType.PCrossKwQualifyRank> list = new List<PCustomDataType.PCrossKwQualifyRank>();		//数据条目

		public KingWarCrossQualifyRankMsg_65_4 () {
		}

		public static int getCode() {
			return 16644;
		}

		public void read(MemoryStream msdata) {
			page = proto_util.readUByte (msdata);
			pageSum = proto_util.readUByte (msdata);
			myRank = proto_util.readUShort (msdata);
			PCustomDataType.PCrossKwQualifyRank.readLoop (msdata, list);
		}
	}
}
