/*
 * Builds the bodies of module 8 requests. Every method only appends to the caller's stream and
 * leaves framing and sending to whoever owns msdata. Methods with no argument besides msdata write
 * nothing, so those requests go out with an empty body. The others write their arguments in
 * parameter order, and write_8_35 alone carries two collections.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
	/// <summary>
	/// Request writers: each appends its arguments to msdata in order.
	/// </summary>
	public class Module_8
	{
		/// <summary>
		/// Requests 8_20 through 8_23 have no body, so the stream's length and position stay
		/// unchanged.
		/// </summary>
		public static void write_8_20(MemoryStream msdata)
		{
		}

		public static void write_8_21(MemoryStream msdata)
		{
		}

		public static void write_8_22(MemoryStream msdata)
		{
		}

		public static void write_8_23(MemoryStream msdata)
		{
		}

		public static void write_8_24(MemoryStream msdata, byte type)
		{
			proto_util.writeUByte(msdata, type);
		}

		public static void write_8_27(MemoryStream msdata)
		{
		}

		public static void write_8_30(MemoryStream msdata)
		{
		}

		public static void write_8_31(MemoryStream msdata)
		{
		}

		public static void write_8_33(MemoryStream msdata)
		{
		}

		public static void write_8_34(MemoryStream msdata, byte page)
		{
			proto_util.writeUByte(msdata, page);
		}

		/// <summary>
		/// teammates is written in full before trumpSet starts, so swapping the two calls changes
		/// the body layout.
		/// </summary>
		public static void write_8_35(MemoryStream msdata, List<ulong> teammates, List<PCustomDataType.PTrumpSet> trumpSet)
		{
			proto_util.writeLoopULong(msdata, teammates);
			PCustomDataType.PTrumpSet.writeLoop(msdata, trumpSet);
		}

		public static void write_8_41(MemoryStream msdata)
		{
		}

		public static void write_8_43(MemoryStream msdata, byte type)
		{
			proto_util.writeUByte(msdata, type);
		}

		public static void write_8_51(MemoryStream msdata, uint type)
		{
			proto_util.writeUInt(msdata, type);
		}

		public static void write_8_52(MemoryStream msdata, List<ulong> friendIds)
		{
			proto_util.writeLoopULong(msdata, friendIds);
		}

		public static void write_8_54(MemoryStream msdata, ulong inviteId)
		{
			proto_util.writeULong(msdata, inviteId);
		}
	}
}
