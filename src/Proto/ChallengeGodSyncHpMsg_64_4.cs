/*
 * Message type with no payload fields; read consumes nothing from the stream.
 */
using System.IO;
using UnityEngine;

namespace Proto {
	public class ChallengeGodSyncHpMsg_64_4 {


		public ChallengeGodSyncHpMsg_64_4 () {
		}

		public static int getCode() {
			return 16388;
		}

		public void read(MemoryStream msdata) {
		}
	}
}
