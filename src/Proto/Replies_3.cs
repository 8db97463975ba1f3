// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace Proto
{
	public class RoleRebirthMsg_3_54
	{
		public ushort code;
		public static int getCode() { return 822; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}

	/// <summary>
	/// The player's money and the other values of MeVo that the screens read and no other reply
	/// sets: gold, diamonds, bound diamonds, the diamonds spent, the arena and expedition coins,
	/// the experience and the experience that fills the level, the registration time and the
	/// eTag of the player's own picture. Sent on entering and whenever one of them changes.
	/// </summary>
	public class RoleFortuneMsg_3_5
	{
		public uint gold;
		public uint diamond;
		public uint bindingDiamond;
		public uint consumeDiam;
		public uint arenaCoin;
		public uint expedition;
		public ulong exp;
		public ulong expFull;
		public uint regTime;
		public string customIcon = string.Empty;
		public static int getCode() { return 773; }

		public void read(MemoryStream msdata)
		{
			gold = proto_util.readUInt(msdata);
			diamond = proto_util.readUInt(msdata);
			bindingDiamond = proto_util.readUInt(msdata);
			consumeDiam = proto_util.readUInt(msdata);
			arenaCoin = proto_util.readUInt(msdata);
			expedition = proto_util.readUInt(msdata);
			exp = proto_util.readULong(msdata);
			expFull = proto_util.readULong(msdata);
			regTime = proto_util.readUInt(msdata);
			customIcon = proto_util.readString(msdata);
		}
	}
}
