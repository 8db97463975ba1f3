// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace Proto
{
	/// <summary>A line said on a channel (ChatType): a private line to this player, or a public one.</summary>
	public class ChatContentPushMsg_10_3
	{
		public byte chatType;
		public ulong senderId;
		public string senderName = string.Empty;
		public byte sex;
		public byte job;
		public ushort lvl;
		public byte vip;
		public string content = string.Empty;
		public string soundId = string.Empty;
		public byte soundLen;
		public static int getCode() { return 2563; }

		public void read(MemoryStream msdata)
		{
			chatType = proto_util.readUByte(msdata);
			senderId = proto_util.readULong(msdata);
			senderName = proto_util.readString(msdata);
			sex = proto_util.readUByte(msdata);
			job = proto_util.readUByte(msdata);
			lvl = proto_util.readUShort(msdata);
			vip = proto_util.readUByte(msdata);
			content = proto_util.readString(msdata);
			soundId = proto_util.readString(msdata);
			soundLen = proto_util.readUByte(msdata);
		}
	}

	public class ChatBasicInfoReqMsg_10_10
	{
		public ulong roleId;
		public string roleName = string.Empty;
		public byte roleJob;
		public ushort roleLvl;
		public bool isOnline;
		public byte roleVip;
		public ulong fightPoint;
		public static int getCode() { return 2570; }

		public void read(MemoryStream msdata)
		{
			roleId = proto_util.readULong(msdata);
			roleName = proto_util.readString(msdata);
			roleJob = proto_util.readUByte(msdata);
			roleLvl = proto_util.readUShort(msdata);
			isOnline = proto_util.readBool(msdata);
			roleVip = proto_util.readUByte(msdata);
			fightPoint = proto_util.readULong(msdata);
		}
	}
}
