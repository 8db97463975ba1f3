// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace Proto
{
	public class ChatContentPushMsg_10_3
	{
		public byte soundLen;
		public string soundId = string.Empty;
		public string content = string.Empty;
		public uint senderId;
		public static int getCode() { return 2563; }

		public void read(MemoryStream msdata)
		{
			soundLen = proto_util.readUByte(msdata);
			soundId = proto_util.readString(msdata);
			content = proto_util.readString(msdata);
			senderId = proto_util.readUInt(msdata);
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
