// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace Proto
{
	/// <summary>
	/// Fields get their values only from read, in declaration order; a new instance holds zero and
	/// an empty list until then.
	/// </summary>
	public class MedicineInfoMsg_39_1
	{
		public uint fightPoint;
		public List<PCustomDataType.PMedicine> list = new List<PCustomDataType.PMedicine>();
		/// <summary>
		/// Equals 39 * 256 + 1. Every reply in these files follows the same arithmetic with its
		/// group and index suffix, so a new reply's code can be checked that way.
		/// </summary>
		public static int getCode() { return 9985; }

		public void read(MemoryStream msdata)
		{
			fightPoint = proto_util.readUInt(msdata);
			PCustomDataType.PMedicine.readLoop(msdata, list);
		}
	}

	public class MedicineUpgradeMsg_39_2
	{
		public ushort code;
		/// <summary>
		/// Created up front so read can fill this object in place without a null check.
		/// </summary>
		public PCustomDataType.PMedicine medicine = new PCustomDataType.PMedicine();
		public uint fightPoint;
		public static int getCode() { return 9986; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			medicine.read(msdata);
			fightPoint = proto_util.readUInt(msdata);
		}
	}

	public class MedicineOneKeyUpgradeMsg_39_3
	{
		public uint fightPoint;
		public List<PCustomDataType.PMedicine> list = new List<PCustomDataType.PMedicine>();
		public static int getCode() { return 9987; }

		public void read(MemoryStream msdata)
		{
			fightPoint = proto_util.readUInt(msdata);
			PCustomDataType.PMedicine.readLoop(msdata, list);
		}
	}
}
