// Written from the fields that their mode reads (RoleMode.titleList and titleTimeInfo; the titles
// shown, MeVo.titleList); on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace Proto
{
	/// <summary>The titles the player has (42.1), and the seconds left of those that run out.</summary>
	public class TitleListMsg_42_1
	{
		public List<uint> titleList = new List<uint>();
		public List<PCustomDataType.PKeyValue> titleTimeInfo = new List<PCustomDataType.PKeyValue>();
		public static int getCode() { return 10753; }

		public void read(MemoryStream msdata)
		{
			proto_util.readLoopUInt(msdata, titleList);
			PCustomDataType.PKeyValue.readLoop(msdata, titleTimeInfo);
		}
	}

	/// <summary>A title put on (op 1) or taken off (op 2), as asked with 42.2.</summary>
	public class TitleOperateMsg_42_2
	{
		public ushort code;
		public byte op;
		public uint titleId;
		public static int getCode() { return 10754; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			op = proto_util.readUByte(msdata);
			titleId = proto_util.readUInt(msdata);
		}
	}
}
