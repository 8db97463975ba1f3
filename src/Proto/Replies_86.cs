// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace Proto
{
	public class ContractInfoMsg_86_1
	{
		public List<PCustomDataType.PContract> list = new List<PCustomDataType.PContract>();
		public static int getCode() { return 22017; }

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PContract.readLoop(msdata, list);
		}
	}

	public class ContractDoMsg_86_2
	{
		public ushort code;
		public byte type;
		public byte lvl;
		public byte n;
		public static int getCode() { return 22018; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			type = proto_util.readUByte(msdata);
			lvl = proto_util.readUByte(msdata);
			n = proto_util.readUByte(msdata);
		}
	}
}
