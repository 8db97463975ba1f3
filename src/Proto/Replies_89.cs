// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace Proto
{
	/// <summary>
	/// getCode gives 22785 = 89 × 256 + 1; the two strings are read in turn around friendId, and
	/// the reward list comes last, so it always ends the body.
	/// </summary>
	public class InviteCodeInfoMsg_89_1
	{
		public string myCode = string.Empty;
		public uint friendId;
		public string friendName = string.Empty;
		/// <summary>
		/// Created empty so readLoop has a list to fill; it is never null.
		/// </summary>
		public List<PCustomDataType.PKeyValue> reward = new List<PCustomDataType.PKeyValue>();
		public static int getCode() { return 22785; }

		public void read(MemoryStream msdata)
		{
			myCode = proto_util.readString(msdata);
			friendId = proto_util.readUInt(msdata);
			friendName = proto_util.readString(msdata);
			PCustomDataType.PKeyValue.readLoop(msdata, reward);
		}
	}

	public class InviteCodeTargetMsg_89_2
	{
		/// <summary>
		/// The whole body is this list, filled by PInviteCodeTarget.readLoop.
		/// </summary>
		public List<PCustomDataType.PInviteCodeTarget> list = new List<PCustomDataType.PInviteCodeTarget>();
		public static int getCode() { return 22786; }

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PInviteCodeTarget.readLoop(msdata, list);
		}
	}

	public class InviteCodeGetRewardMsg_89_3
	{
		public ushort code;
		/// <summary>
		/// targetId follows code, so code must be read first even when only targetId is wanted.
		/// </summary>
		public uint targetId;
		public static int getCode() { return 22787; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			targetId = proto_util.readUInt(msdata);
		}
	}

	public class InviteCodeAckFriendMsg_89_4
	{
		public ushort code;
		public static int getCode() { return 22788; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}
}
