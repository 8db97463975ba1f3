// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace PCustomDataType
{
	/// <summary>
	/// One rank entry in four parts, in this order: a PRobot list, guildName, a list of ulong
	/// values in data, and a PTrump list. Reading any part needs all the earlier ones consumed.
	/// </summary>
	public class PRank
	{
		public List<PCustomDataType.PRobot> role = new List<PCustomDataType.PRobot>();
		public string guildName = string.Empty;
		public List<ulong> data = new List<ulong>();
		public List<PCustomDataType.PTrump> trump = new List<PCustomDataType.PTrump>();

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PRobot.readLoop(msdata, role);
			guildName = Proto.proto_util.readString(msdata);
			// data holds ulong values and uses the ULong loop helpers, while the two object lists
			// use the PRobot and PTrump loops. Each list keeps its own element encoding.
			Proto.proto_util.readLoopULong(msdata, data);
			PCustomDataType.PTrump.readLoop(msdata, trump);
		}

		public void write(MemoryStream msdata)
		{
			PCustomDataType.PRobot.writeLoop(msdata, role);
			Proto.proto_util.writeString(msdata, guildName);
			Proto.proto_util.writeLoopULong(msdata, data);
			PCustomDataType.PTrump.writeLoop(msdata, trump);
		}

		public static void readLoop(MemoryStream msdata, List<PRank> p)
		{
			short n = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < n; ++i)
			{
				PRank tmp = new PRank();
				tmp.read(msdata);
				p.Add(tmp);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PRank> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var item in p) item.write(msdata);
		}
	}
}
