// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace PCustomDataType
{
	/// <summary>
	/// One day's entry of a login activity: day, a signed state and that day's reward pairs. It is
	/// nested in PLoginActivity.status, whose loop calls read on a new instance for each entry.
	/// </summary>
	public class PLoginActivityState
	{
		public byte day;
		/// <summary>
		/// state is signed and goes through readInt and writeInt, so negative values survive the
		/// round trip.
		/// </summary>
		public int state;
		public List<PCustomDataType.PKeyValue> reward = new List<PCustomDataType.PKeyValue>();

		public void read(MemoryStream msdata)
		{
			day = Proto.proto_util.readUByte(msdata);
			state = Proto.proto_util.readInt(msdata);
			PCustomDataType.PKeyValue.readLoop(msdata, reward);
		}

		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUByte(msdata, day);
			Proto.proto_util.writeInt(msdata, state);
			PCustomDataType.PKeyValue.writeLoop(msdata, reward);
		}

		public static void readLoop(MemoryStream msdata, List<PLoginActivityState> p)
		{
			short n = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < n; ++i)
			{
				PLoginActivityState tmp = new PLoginActivityState();
				tmp.read(msdata);
				p.Add(tmp);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PLoginActivityState> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var item in p) item.write(msdata);
		}
	}
}
