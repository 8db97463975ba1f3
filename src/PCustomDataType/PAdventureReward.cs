// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace PCustomDataType
{
	public class PAdventureReward
	{
		/// <summary>
		/// num precedes goodsId on the wire, so swapping the two reads would exchange their values
		/// silently.
		/// </summary>
		public uint num;
		public uint goodsId;

		/// <summary>
		/// Two uints are read, num then goodsId, which matches the order used by write.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			num = Proto.proto_util.readUInt(msdata);
			goodsId = Proto.proto_util.readUInt(msdata);
		}

		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUInt(msdata, num);
			Proto.proto_util.writeUInt(msdata, goodsId);
		}

		/// <summary>
		/// This appends after whatever p already holds. A zero or negative count leaves p
		/// unchanged.
		/// </summary>
		public static void readLoop(MemoryStream msdata, List<PAdventureReward> p)
		{
			short n = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < n; ++i)
			{
				PAdventureReward tmp = new PAdventureReward();
				tmp.read(msdata);
				p.Add(tmp);
			}
		}

		/// <summary>
		/// The entry count is written as a short, followed by the pairs in list order.
		/// </summary>
		public static void writeLoop(MemoryStream msdata, List<PAdventureReward> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var item in p) item.write(msdata);
		}
	}
}
