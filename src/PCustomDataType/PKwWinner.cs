// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace PCustomDataType
{
	/// <summary>
	/// Pairs a rank with a nested PKwFinalRole. The role's fields follow rank directly, with no
	/// count or length of their own.
	/// </summary>
	public class PKwWinner
	{
		public byte rank;
		/// <summary>
		/// Created up front so read can fill it in place. write calls role.write directly, so role
		/// must not be set to null before writing.
		/// </summary>
		public PCustomDataType.PKwFinalRole role = new PCustomDataType.PKwFinalRole();

		public void read(MemoryStream msdata)
		{
			rank = Proto.proto_util.readUByte(msdata);
			role.read(msdata);
		}

		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUByte(msdata, rank);
			role.write(msdata);
		}

		public static void readLoop(MemoryStream msdata, List<PKwWinner> p)
		{
			short n = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < n; ++i)
			{
				PKwWinner tmp = new PKwWinner();
				tmp.read(msdata);
				p.Add(tmp);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PKwWinner> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var item in p) item.write(msdata);
		}
	}
}
