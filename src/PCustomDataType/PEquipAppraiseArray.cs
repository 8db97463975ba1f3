// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace PCustomDataType
{
	public class PEquipAppraiseArray
	{
		/// <summary>
		/// The one field is a nested list, so one array on the wire is just a count followed by
		/// that many appraises.
		/// </summary>
		public List<PCustomDataType.PEquipAppraise> list = new List<PCustomDataType.PEquipAppraise>();

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PEquipAppraise.readLoop(msdata, list);
		}

		public void write(MemoryStream msdata)
		{
			PCustomDataType.PEquipAppraise.writeLoop(msdata, list);
		}

		/// <summary>
		/// This reads a list of lists. Example: two arrays holding 3 and 0 appraises read as short
		/// 2, then short 3 and three PEquipAppraise, then short 0.
		/// </summary>
		public static void readLoop(MemoryStream msdata, List<PEquipAppraiseArray> p)
		{
			short n = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < n; ++i)
			{
				PEquipAppraiseArray tmp = new PEquipAppraiseArray();
				tmp.read(msdata);
				p.Add(tmp);
			}
		}

		/// <summary>
		/// Each array is written as its own count and entries, after the outer short count.
		/// </summary>
		public static void writeLoop(MemoryStream msdata, List<PEquipAppraiseArray> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var item in p) item.write(msdata);
		}
	}
}
