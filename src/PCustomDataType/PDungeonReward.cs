// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace PCustomDataType
{
	/// <summary>
	/// Holds a single list of PKeyValue goods, and its read and write hand that list to PKeyValue's
	/// own list helpers. readLoop and writeLoop put a signed 16-bit count before the records, and
	/// readLoop adds to p without clearing it.
	/// </summary>
	public class PDungeonReward
	{
		public List<PCustomDataType.PKeyValue> goods = new List<PCustomDataType.PKeyValue>();

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PKeyValue.readLoop(msdata, goods);
		}

		public void write(MemoryStream msdata)
		{
			PCustomDataType.PKeyValue.writeLoop(msdata, goods);
		}

		public static void readLoop(MemoryStream msdata, List<PDungeonReward> p)
		{
			short n = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < n; ++i)
			{
				PDungeonReward tmp = new PDungeonReward();
				tmp.read(msdata);
				p.Add(tmp);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PDungeonReward> p)
		{
			// The cast keeps only the low 16 bits, so a list of 40000 would be sent as -25536 and
			// read back as no records.
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var item in p) item.write(msdata);
		}
	}
}
