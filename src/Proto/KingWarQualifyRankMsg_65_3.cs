/*
 * Decodes a page of qualify ranks: page and pageSum bytes, myRank as a ushort, then PKwQualifyRank
 * entries; the cross-server variant has the same layout with another entry type.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;

namespace Proto {
	public class KingWarQualifyRankMsg_65_3 {
		public byte page;		//当前页
		public byte pageSum;		//总页数
		public ushort myRank;		//自己的排名
		public List<PCustomDataType.PKwQualifyRank> list = new List<PCustomDataType.PKwQualifyRank>();		//数据条目

		public KingWarQualifyRankMsg_65_3 () {
		}

		public static int getCode() {
			return 16643;
		}

		public void read(MemoryStream msdata) {
			page = proto_util.readUByte (msdata);
			pageSum = proto_util.readUByte (msdata);
			myRank = proto_util.readUShort (msdata);
			PCustomDataType.PKwQualifyRank.readLoop (msdata, list);
		}
	}
}
