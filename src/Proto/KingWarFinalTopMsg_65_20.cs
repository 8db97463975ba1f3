/*
 * Decodes a message holding only a PKwWinner list, the same entry type that KingWarFinalResultMsg
 * reads after its role ids.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;

namespace Proto {
	public class KingWarFinalTopMsg_65_20 {
		public List<PCustomDataType.PKwWinner> list = new List<PCustomDataType.PKwWinner>();		//数据条目1.服务器第一名pk服务器第三名 2.服务器第二名pk服务器第二名 3.服务器第三名 pk服务器第一名 4.最后一名

		public KingWarFinalTopMsg_65_20 () {
		}

		public static int getCode() {
			return 16660;
		}

		public void read(MemoryStream msdata) {
			PCustomDataType.PKwWinner.readLoop (msdata, list);
		}
	}
}
