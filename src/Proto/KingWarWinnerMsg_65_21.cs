/*
 * Decodes one PKwWinner; role is created with the instance, so read can hand the stream straight
 * to role.read.
 */
using System.IO;
using UnityEngine;

namespace Proto {
	public class KingWarWinnerMsg_65_21 {
		public PCustomDataType.PKwWinner role = new PCustomDataType.PKwWinner();		//数据条目

		public KingWarWinnerMsg_65_21 () {
		}

		public static int getCode() {
			return 16661;
		}

		public void read(MemoryStream msdata) {
			role.read (msdata);
		}
	}
}
