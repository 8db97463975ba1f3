// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace Proto
{
	/// <summary>
	/// read takes no bytes, so the arrival of code 11521 (45 * 256 + 1) is the whole message.
	/// </summary>
	public class PayIosVerifyMsg_45_1
	{
		public static int getCode() { return 11521; }

		public void read(MemoryStream msdata)
		{
		}
	}

	public class PayPayCodeMsg_45_5
	{
		/// <summary>
		/// info1 and info2 are both PKeyString lists read one after the other, so info2 starts
		/// wherever info1's loop stopped.
		/// </summary>
		public List<PCustomDataType.PKeyString> info1 = new List<PCustomDataType.PKeyString>();
		public List<PCustomDataType.PKeyString> info2 = new List<PCustomDataType.PKeyString>();
		public static int getCode() { return 11525; }

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PKeyString.readLoop(msdata, info1);
			PCustomDataType.PKeyString.readLoop(msdata, info2);
		}
	}

	public class PayGioneePayOrderMsg_45_6
	{
		/// <summary>
		/// Strings start as string.Empty, so an instance that was never read holds no null.
		/// </summary>
		public string order = string.Empty;
		public string submitTime = string.Empty;
		public static int getCode() { return 11526; }

		public void read(MemoryStream msdata)
		{
			order = proto_util.readString(msdata);
			submitTime = proto_util.readString(msdata);
		}
	}

	public class PayOnePayMsg_45_33
	{
		public ushort code;
		public string orderId = string.Empty;
		public static int getCode() { return 11553; }

		public void read(MemoryStream msdata)
		{
			// code comes before orderId; this reply's code is 45 * 256 + 33 = 11553.
			code = proto_util.readUShort(msdata);
			orderId = proto_util.readString(msdata);
		}
	}
}
