using System.IO;
using System.Text;
using System.Collections.Generic;

namespace Proto
{
	/// <summary>
	/// Wire rules of every message: numbers big-endian (as ByteUtil.Number2Bytes and NetData.Encode
	/// write them), a bool is one byte (not 0 is true), a string is an unsigned 16-bit byte count
	/// then its UTF-8 bytes, a list is a signed 16-bit count then its entries (a negative count
	/// yields none). A guarded body starts with a 32-bit checksum of every byte after it to the end
	/// of the body: CalcChecksum with crypto 0.
	/// </summary>
	public static class proto_util
	{
		private static ulong readBE(MemoryStream ms, int len)
		{
			ulong v = 0;
			for (int i = 0; i < len; i++)
			{
				int b = ms.ReadByte();
				if (b < 0) throw new EndOfStreamException();
				v = (v << 8) | (uint)b;
			}
			return v;
		}

		private static void writeBE(MemoryStream ms, ulong v, int len)
		{
			for (int i = len - 1; i >= 0; i--) ms.WriteByte((byte)(v >> (8 * i)));
		}

		public static byte readUByte(MemoryStream ms) { return (byte)readBE(ms, 1); }
		public static ushort readUShort(MemoryStream ms) { return (ushort)readBE(ms, 2); }
		public static uint readUInt(MemoryStream ms) { return (uint)readBE(ms, 4); }
		public static ulong readULong(MemoryStream ms) { return readBE(ms, 8); }
		public static short readShort(MemoryStream ms) { return (short)readBE(ms, 2); }
		public static int readInt(MemoryStream ms) { return (int)readBE(ms, 4); }
		public static bool readBool(MemoryStream ms) { return readBE(ms, 1) != 0; }

		public static string readString(MemoryStream ms)
		{
			int len = readUShort(ms);
			byte[] buf = new byte[len];
			if (ms.Read(buf, 0, len) < len) throw new EndOfStreamException();
			return Encoding.UTF8.GetString(buf);
		}

		public static void writeUByte(MemoryStream ms, byte v) { writeBE(ms, v, 1); }
		public static void writeUShort(MemoryStream ms, ushort v) { writeBE(ms, v, 2); }
		public static void writeUInt(MemoryStream ms, uint v) { writeBE(ms, v, 4); }
		public static void writeULong(MemoryStream ms, ulong v) { writeBE(ms, v, 8); }
		public static void writeShort(MemoryStream ms, short v) { writeBE(ms, (ushort)v, 2); }
		public static void writeInt(MemoryStream ms, int v) { writeBE(ms, (uint)v, 4); }
		public static void writeBool(MemoryStream ms, bool v) { writeBE(ms, v ? 1UL : 0UL, 1); }

		public static void writeString(MemoryStream ms, string v)
		{
			byte[] buf = Encoding.UTF8.GetBytes(v ?? string.Empty);
			writeUShort(ms, (ushort)buf.Length);
			ms.Write(buf, 0, buf.Length);
		}

		// Lists: entries already in p are kept, as the struct readLoops do.
		public static void readLoopUByte(MemoryStream ms, List<byte> p) { for (int n = readShort(ms), i = 0; i < n; i++) p.Add(readUByte(ms)); }
		public static void readLoopUShort(MemoryStream ms, List<ushort> p) { for (int n = readShort(ms), i = 0; i < n; i++) p.Add(readUShort(ms)); }
		public static void readLoopUInt(MemoryStream ms, List<uint> p) { for (int n = readShort(ms), i = 0; i < n; i++) p.Add(readUInt(ms)); }
		public static void readLoopULong(MemoryStream ms, List<ulong> p) { for (int n = readShort(ms), i = 0; i < n; i++) p.Add(readULong(ms)); }
		public static void readLoopString(MemoryStream ms, List<string> p) { for (int n = readShort(ms), i = 0; i < n; i++) p.Add(readString(ms)); }

		public static void writeLoopUByte(MemoryStream ms, List<byte> p) { writeShort(ms, (short)p.Count); foreach (byte v in p) writeUByte(ms, v); }
		public static void writeLoopUShort(MemoryStream ms, List<ushort> p) { writeShort(ms, (short)p.Count); foreach (ushort v in p) writeUShort(ms, v); }
		public static void writeLoopUInt(MemoryStream ms, List<uint> p) { writeShort(ms, (short)p.Count); foreach (uint v in p) writeUInt(ms, v); }
		public static void writeLoopULong(MemoryStream ms, List<ulong> p) { writeShort(ms, (short)p.Count); foreach (ulong v in p) writeULong(ms, v); }
		public static void writeLoopString(MemoryStream ms, List<string> p) { writeShort(ms, (short)p.Count); foreach (string v in p) writeString(ms, v); }

		/// <summary>
		/// Starting from crypto, each byte from offset to the end gives c = c * 31 + byte (wrapping).
		/// </summary>
		public static uint CalcChecksum(byte[] data, int offset, uint crypto)
		{
			uint c = crypto;
			for (int i = offset; i < data.Length; i++) c = c * 31 + data[i];
			return c;
		}

		/// <summary>
		/// Reads the 32-bit checksum and checks it against the rest of the stream; the stream is
		/// left just after the checksum either way.
		/// </summary>
		public static bool IsChecksumValid(MemoryStream ms)
		{
			uint expected = readUInt(ms);
			byte[] all = ms.ToArray();
			return CalcChecksum(all, (int)ms.Position, 0) == expected;
		}
	}
}
