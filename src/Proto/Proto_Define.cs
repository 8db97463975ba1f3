using System.IO;

namespace Proto
{
	/// <summary>
	/// Holds one decoded server message; read fills each field from the stream in declaration
	/// order, so reordering fields or read calls misaligns every later value.
	/// </summary>
	public class MapMonHpChangeMsg_4_41
	{
		public uint id;
		public byte type;
		public ulong value;

		public MapMonHpChangeMsg_4_41 ()
		{
		}

		public static int getCode ()
		{
			// The code equals 4 * 256 + 41, matching the two numbers in the class name, and every
			// class here follows the same pattern.
			return 1065;
		}

		/// <summary>
		/// Consumes bytes from the current stream position and leaves the position after value, so
		/// the caller must position msdata at this message's body.
		/// </summary>
		public void read (MemoryStream msdata)
		{
			id = proto_util.readUInt (msdata);
			type = proto_util.readUByte (msdata);
			value = proto_util.readULong (msdata);
		}
	}

	public class MapRoleDeadMsg_4_13
	{
		public ulong id;
		public byte reviveCount;
		public byte countdown;

		public MapRoleDeadMsg_4_13 ()
		{
		}

		public static int getCode ()
		{
			// Here 4 * 256 + 13 = 1037.
			return 1037;
		}

		public void read (MemoryStream msdata)
		{
			id = proto_util.readULong (msdata);
			reviveCount = proto_util.readUByte (msdata);
			countdown = proto_util.readUByte (msdata);
		}
	}

	public class PayAibeiCreateOrderMsg_45_34
	{
		public ushort code;
		/// <summary>
		/// Starting as string.Empty keeps the strings non-null if read is never called.
		/// </summary>
		public string orderId = string.Empty;
		public string sign = string.Empty;

		public PayAibeiCreateOrderMsg_45_34 ()
		{
		}

		public static int getCode ()
		{
			// Here 45 * 256 + 34 = 11554.
			return 11554;
		}

		public void read (MemoryStream msdata)
		{
			code = proto_util.readUShort (msdata);
			orderId = proto_util.readString (msdata);
			sign = proto_util.readString (msdata);
		}
	}

	public class PayGpPayMsg_45_31
	{
		public ushort code;
		public string productId = string.Empty;
		public string orderId = string.Empty;

		public PayGpPayMsg_45_31 ()
		{
		}

		public static int getCode ()
		{
			return 11551;
		}

		/// <summary>
		/// code is read first, then productId before orderId.
		/// </summary>
		public void read (MemoryStream msdata)
		{
			code = proto_util.readUShort (msdata);
			productId = proto_util.readString (msdata);
			orderId = proto_util.readString (msdata);
		}
	}

	public class PayHxsnCreateOrderMsg_45_35
	{
		public ushort code;
		public string orderId = string.Empty;
		public string extend = string.Empty;

		public PayHxsnCreateOrderMsg_45_35 ()
		{
		}

		public static int getCode ()
		{
			return 11555;
		}

		public void read (MemoryStream msdata)
		{
			code = proto_util.readUShort (msdata);
			orderId = proto_util.readString (msdata);
			extend = proto_util.readString (msdata);
		}
	}
}
