// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace Proto
{
	/// <summary>
	/// Code 11009 is 43 × 256 + 1; codes 11010 and 11011 below follow the same module × 256 +
	/// number rule.
	/// </summary>
	public class LevelInfoMsg_43_1
	{
		public uint id;
		public uint typeInfo;
		public static int getCode() { return 11009; }

		/// <summary>
		/// Reads eight bytes as two big-endian uints, in wire order; a shorter body throws
		/// EndOfStreamException.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			id = proto_util.readUInt(msdata);
			typeInfo = proto_util.readUInt(msdata);
		}
	}

	public class LevelInfoUpdateMsg_43_2
	{
		public uint typeInfo;
		public static int getCode() { return 11010; }

		public void read(MemoryStream msdata)
		{
			typeInfo = proto_util.readUInt(msdata);
		}
	}

	public class LevelGetRewardMsg_43_3
	{
		public ushort code;
		public byte state;
		public byte type;
		public static int getCode() { return 11011; }

		/// <summary>
		/// The field order must match the wire: a two-byte code, then a one-byte state and a
		/// one-byte type.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			state = proto_util.readUByte(msdata);
			type = proto_util.readUByte(msdata);
		}
	}
}
