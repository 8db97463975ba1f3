/*
 * Message with no fields; read reads nothing, so only getCode identifies it.
 */
using System.IO;
using UnityEngine;

namespace Proto {
	public class CollectQuitMsg_62_3 {


		public CollectQuitMsg_62_3 () {
		}

		public static int getCode() {
			return 15875;
		}

		public void read(MemoryStream msdata) {
		}
	}
}
