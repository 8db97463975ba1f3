/*
 * Decodes the final result: a ulong list read by readLoopULong into serverRoles, then the
 * PKwWinner list; the two loops must stay in this order.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;

namespace Proto {
	public class KingWarFinalResultMsg_65_19 {
		public List<ulong> serverRoles = new List<ulong>();		//前三位
		public List<PCustomDataType.PKwWinner> list = new List<PCustomDataType.PKwWinner>();		//数据条目1.服务器第一名pk服务器第三名 2.服务器第二名pk服务器第二名 3.服务器第三名 pk服务器第一名 4.最后一名

		public KingWarFinalResultMsg_65_19 () {
		}

		public static int getCode() {
			return 16659;
		}

		public void read(MemoryStream msdata) {
			proto_util.readLoopULong (msdata, serverRoles);
			PCustomDataType.PKwWinner.readLoop (msdata, list);
		}
	}
}
