// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace PCustomDataType
{
	public class PEquipAppraiseList
	{
		public uint id;
		/// <summary>
		/// attr holds a list of arrays, so an entry nests three levels deep: id, the outer count,
		/// and then a count and appraises for each array.
		/// </summary>
		public List<PCustomDataType.PEquipAppraiseArray> attr = new List<PCustomDataType.PEquipAppraiseArray>();

		/// <summary>
		/// id is read first and then the array list, and write mirrors this order.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			id = Proto.proto_util.readUInt(msdata);
			PCustomDataType.PEquipAppraiseArray.readLoop(msdata, attr);
		}

		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUInt(msdata, id);
			PCustomDataType.PEquipAppraiseArray.writeLoop(msdata, attr);
		}

		/// <summary>
		/// Entries are appended after a short count, and each entry consumes its full two-level
		/// attr structure.
		/// </summary>
		public static void readLoop(MemoryStream msdata, List<PEquipAppraiseList> p)
		{
			short n = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < n; ++i)
			{
				PEquipAppraiseList tmp = new PEquipAppraiseList();
				tmp.read(msdata);
				p.Add(tmp);
			}
		}

		/// <summary>
		/// The count is written as a short, and each entry is then written with its nested arrays.
		/// </summary>
		public static void writeLoop(MemoryStream msdata, List<PEquipAppraiseList> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var item in p) item.write(msdata);
		}
	}
}
