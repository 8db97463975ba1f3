// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace Proto
{
	/// <summary>
	/// getCode gives 23041 = 90 × 256 + 1. The list is read before isUpdate, so the flag can only
	/// be read once readLoop has consumed the whole list. The list starts empty and is never null.
	/// </summary>
	public class ResourceDomainInfoMsg_90_1
	{
		public List<PCustomDataType.PResource> list = new List<PCustomDataType.PResource>();
		public bool isUpdate;
		public static int getCode() { return 23041; }

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PResource.readLoop(msdata, list);
			isUpdate = proto_util.readBool(msdata);
		}
	}

	public class ResourceDomainWorkerInfoMsg_90_2
	{
		/// <summary>
		/// workN and totalN are each read as one unsigned byte, so each is 0 to 255, with workN
		/// first.
		/// </summary>
		public byte workN;
		public byte totalN;
		public static int getCode() { return 23042; }

		public void read(MemoryStream msdata)
		{
			workN = proto_util.readUByte(msdata);
			totalN = proto_util.readUByte(msdata);
		}
	}

	/// <summary>
	/// Like the four replies after it, the body is a single ushort code.
	/// </summary>
	public class ResourceDomainHireWorkerMsg_90_3
	{
		public ushort code;
		public static int getCode() { return 23043; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}

	public class ResourceDomainRefreshStarMsg_90_4
	{
		public ushort code;
		public static int getCode() { return 23044; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}

	public class ResourceDomainExploitMsg_90_5
	{
		public ushort code;
		public static int getCode() { return 23045; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}

	public class ResourceDomainQuickFinishMsg_90_6
	{
		public ushort code;
		public static int getCode() { return 23046; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}

	public class ResourceDomainGetRewardMsg_90_7
	{
		public ushort code;
		/// <summary>
		/// resId is read as a byte and buildExp as a uint between code and the goods list;
		/// goodsReward comes last and is never null.
		/// </summary>
		public byte resId;
		public uint buildExp;
		public List<PCustomDataType.PKeyValue> goodsReward = new List<PCustomDataType.PKeyValue>();
		public static int getCode() { return 23047; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			resId = proto_util.readUByte(msdata);
			buildExp = proto_util.readUInt(msdata);
			PCustomDataType.PKeyValue.readLoop(msdata, goodsReward);
		}
	}

	public class ResourceDomainLvlRewardInfoMsg_90_8
	{
		/// <summary>
		/// Filled by readLoopUShort; it holds ushort values and starts empty, never null.
		/// </summary>
		public List<ushort> list = new List<ushort>();
		public static int getCode() { return 23048; }

		public void read(MemoryStream msdata)
		{
			proto_util.readLoopUShort(msdata, list);
		}
	}

	/// <summary>
	/// The body is code, then lvl, both ushort; a caller that wants lvl still needs code read first
	/// to reach it.
	/// </summary>
	public class ResourceDomainGetLvlRewardMsg_90_9
	{
		public ushort code;
		public ushort lvl;
		public static int getCode() { return 23049; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			lvl = proto_util.readUShort(msdata);
		}
	}

	/// <summary>
	/// getCode gives 23050 = 90 × 256 + 10; indexes past 9 follow the same rule.
	/// </summary>
	public class ResourceDomainSeekHelpMsg_90_10
	{
		public ushort code;
		public static int getCode() { return 23050; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}

	public class ResourceDomainGiveHelpMsg_90_11
	{
		public ushort code;
		public static int getCode() { return 23051; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}

	public class ResourceDomainCanHelpListMsg_90_12
	{
		/// <summary>
		/// page and maxPage are read as bytes before the list, so each page number is 0 to 255.
		/// </summary>
		public byte page;
		public byte maxPage;
		/// <summary>
		/// PHelpRes.readLoop fills it after the two page bytes; it is never null.
		/// </summary>
		public List<PCustomDataType.PHelpRes> list = new List<PCustomDataType.PHelpRes>();
		public static int getCode() { return 23052; }

		public void read(MemoryStream msdata)
		{
			page = proto_util.readUByte(msdata);
			maxPage = proto_util.readUByte(msdata);
			PCustomDataType.PHelpRes.readLoop(msdata, list);
		}
	}
}
