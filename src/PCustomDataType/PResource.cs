// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace PCustomDataType
{
	/// <summary>
	/// Serializes one record whose middle holds a nested list of PResourceStar, so reading and
	/// writing recurse into PResourceStar's own loops. The stream order is resId, restTime, lvl,
	/// state, exp, the star list, then seekHelped, which can only be read after every star record
	/// has been consumed.
	/// </summary>
	public class PResource
	{
		public byte resId;
		public ushort restTime;
		public ushort lvl;
		public byte state;
		public uint exp;
		/// <summary>
		/// Starts empty and read only appends to it, so read should run on a fresh instance;
		/// reading twice into one object would keep the first stars as well.
		/// </summary>
		public List<PCustomDataType.PResourceStar> starList = new List<PCustomDataType.PResourceStar>();
		public uint seekHelped;

		public void read(MemoryStream msdata)
		{
			resId = Proto.proto_util.readUByte(msdata);
			restTime = Proto.proto_util.readUShort(msdata);
			lvl = Proto.proto_util.readUShort(msdata);
			state = Proto.proto_util.readUByte(msdata);
			exp = Proto.proto_util.readUInt(msdata);
			PCustomDataType.PResourceStar.readLoop(msdata, starList);
			seekHelped = Proto.proto_util.readUInt(msdata);
		}

		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUByte(msdata, resId);
			Proto.proto_util.writeUShort(msdata, restTime);
			Proto.proto_util.writeUShort(msdata, lvl);
			Proto.proto_util.writeUByte(msdata, state);
			Proto.proto_util.writeUInt(msdata, exp);
			PCustomDataType.PResourceStar.writeLoop(msdata, starList);
			Proto.proto_util.writeUInt(msdata, seekHelped);
		}

		public static void readLoop(MemoryStream msdata, List<PResource> p)
		{
			short n = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < n; ++i)
			{
				PResource tmp = new PResource();
				tmp.read(msdata);
				p.Add(tmp);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PResource> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var item in p) item.write(msdata);
		}
	}
}
