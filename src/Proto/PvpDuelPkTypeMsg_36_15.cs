/*
 * Decodes PRobot entries from a stream, guarded by a checksum check.
 */
using System.IO;
using System.Collections.Generic;
using PCustomDataType;

namespace Proto {
	public class PvpDuelPkTypeMsg_36_15 {
		public List<PRobot> robot = new List<PRobot>();

		public PvpDuelPkTypeMsg_36_15 () {}

		public static int getCode () {
			return 9231;
		}

		public void read (MemoryStream msdata) {
			// If the check fails, read returns early and robot keeps whatever it held before, the
			// empty list for a new instance.
			if (!proto_util.IsChecksumValid (msdata)) {
				return;
			}
			PRobot.readLoop (msdata, this.robot);
		}
	} //end PvpDuelPkTypeMsg_36_15
} //end namespace Proto
