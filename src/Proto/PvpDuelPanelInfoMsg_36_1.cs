/*
 * Decodes a panel message made of three fixed-width numbers followed by a list of PPvpDuelRank
 * entries from the same stream.
 */
using System.IO;
using System.Collections.Generic;
using PCustomDataType;

namespace Proto {
	public class PvpDuelPanelInfoMsg_36_1 {
		public uint score;
		public ushort myRank;
		public ushort fightRank;
		public List<PPvpDuelRank> list = new List<PPvpDuelRank>();

		public PvpDuelPanelInfoMsg_36_1 () {}

		public static int getCode () {
			return 9217;
		}

		public void read (MemoryStream msdata) {
			// Reading is purely positional, so changing this order would shift every later value.
			this.score = proto_util.readUInt (msdata);
			this.myRank = proto_util.readUShort (msdata);
			this.fightRank = proto_util.readUShort (msdata);
			PPvpDuelRank.readLoop (msdata, this.list);
		}
	} //end PvpDuelPanelInfoMsg_36_1
} //end namespace Proto
