/*
 * Decodes one incoming message from a memory stream into public fields, reading each value in a
 * fixed order through proto_util helpers; getCode gives the message's numeric identifier.
 */
using System.IO;

namespace Proto {
	public class GuildRobberInvitationMsg_31_58 {
		public ushort code;
		public ulong roleId;
		public string name = string.Empty;
		public byte sex;
		public byte job;
		public ushort lvl;
		public byte vip;
		public uint npcId;

		public GuildRobberInvitationMsg_31_58 () {}

		public static int getCode () {
			// 7994 equals 31*256+58, the two numbers in the class name.
			return 7994;
		}

		public void read (MemoryStream msdata) {
			this.code = proto_util.readUShort (msdata);
			this.roleId = proto_util.readULong (msdata);
			this.name = proto_util.readString (msdata);
			this.sex = proto_util.readUByte (msdata);
			this.job = proto_util.readUByte (msdata);
			this.lvl = proto_util.readUShort (msdata);
			this.vip = proto_util.readUByte (msdata);
			this.npcId = proto_util.readUInt (msdata);
		}
	} //end GuildRobberInvitationMsg_31_58
} //end namespace Proto
