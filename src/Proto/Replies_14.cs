// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace Proto
{
	/// <summary>
	/// The replies in this module each decode one message body with read. They never write.
	/// </summary>
	public class SmeltStrenMsg_14_1
	{
		public ushort code;
		public bool result;
		public byte pos;
		public uint strenRate;
		/// <summary>
		/// getCode is 14 × 256 plus the sub-id from the class name: 3584 + 1 = 3585. Every reply in
		/// this file follows the same rule, so 14_45 further down returns 3584 + 45 = 3629. A new
		/// reply keeps the pattern by adding its own sub-id.
		/// </summary>
		public static int getCode() { return 3585; }

		/// <summary>
		/// Fields come off msdata one after another in declaration order, with no tags between
		/// them. read must start with the stream at the beginning of this body, and it stops just
		/// past strenRate. code is stored but not checked, so the remaining fields are read
		/// whatever it holds.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			result = proto_util.readBool(msdata);
			pos = proto_util.readUByte(msdata);
			strenRate = proto_util.readUInt(msdata);
		}
	}

	/// <summary>
	/// Same outline as SmeltStrenMsg_14_1, except that the second field is a byte state instead of
	/// a bool and the trailing uint is addRate.
	/// </summary>
	public class SmeltRefineMsg_14_3
	{
		public ushort code;
		public byte state;
		public byte pos;
		public uint addRate;
		public static int getCode() { return 3587; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			state = proto_util.readUByte(msdata);
			pos = proto_util.readUByte(msdata);
			addRate = proto_util.readUInt(msdata);
		}
	}

	public class SmeltDestroyMsg_14_5
	{
		public ushort code;
		/// <summary>
		/// Created empty along with the instance, so goods is never null, even before read runs.
		/// </summary>
		public List<PCustomDataType.PKeyValue> goods = new List<PCustomDataType.PKeyValue>();
		public static int getCode() { return 3589; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			PCustomDataType.PKeyValue.readLoop(msdata, goods);
		}
	}

	public class SmeltUpgradeMsg_14_6
	{
		public ushort code;
		public static int getCode() { return 3590; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}

	public class SmeltPolishMsg_14_11
	{
		public ushort code;
		public byte pos;
		public List<uint> attrs = new List<uint>();
		public static int getCode() { return 3595; }

		/// <summary>
		/// pos is read before attrs. The uint list follows and is filled by readLoopUInt into the
		/// list created with the instance.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			pos = proto_util.readUByte(msdata);
			proto_util.readLoopUInt(msdata, attrs);
		}
	}

	public class SmeltPolishUpgradeMsg_14_12
	{
		public ushort code;
		public byte pos;
		public byte polishLvl;
		public static int getCode() { return 3596; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			pos = proto_util.readUByte(msdata);
			polishLvl = proto_util.readUByte(msdata);
		}
	}

	/// <summary>
	/// This reply has no leading code. The PEquipMark list comes first, and remainTime and price
	/// are read only after its last entry.
	/// </summary>
	public class SmeltMarksMsg_14_13
	{
		public List<PCustomDataType.PEquipMark> marks = new List<PCustomDataType.PEquipMark>();
		public byte remainTime;
		public ushort price;
		public static int getCode() { return 3597; }

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PEquipMark.readLoop(msdata, marks);
			remainTime = proto_util.readUByte(msdata);
			price = proto_util.readUShort(msdata);
		}
	}

	/// <summary>
	/// Its six fields, in this order, are the same six that SmeltCallMarkTenMsg_14_30 starts with.
	/// </summary>
	public class SmeltCallMarkMsg_14_14
	{
		public ushort code;
		public uint id;
		public ushort markId;
		public byte remainTime;
		public ushort price;
		public byte quality;
		public static int getCode() { return 3598; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
			markId = proto_util.readUShort(msdata);
			remainTime = proto_util.readUByte(msdata);
			price = proto_util.readUShort(msdata);
			quality = proto_util.readUByte(msdata);
		}
	}

	public class SmeltRecycleMarkMsg_14_15
	{
		public ushort code;
		public uint id;
		public static int getCode() { return 3599; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
		}
	}

	public class SmeltInlayMarkMsg_14_16
	{
		public ushort code;
		public uint id;
		public static int getCode() { return 3600; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
		}
	}

	public class SmeltUpgradeMarkMsg_14_17
	{
		public ushort code;
		public static int getCode() { return 3601; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}

	/// <summary>
	/// The body is a single uint with no code in front of it.
	/// </summary>
	public class SmeltSoulMsg_14_18
	{
		public uint soul;
		public static int getCode() { return 3602; }

		public void read(MemoryStream msdata)
		{
			soul = proto_util.readUInt(msdata);
		}
	}

	public class SmeltTransMsg_14_19
	{
		public ushort code;
		public uint equipId;
		public static int getCode() { return 3603; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			equipId = proto_util.readUInt(msdata);
		}
	}

	public class SmeltAppraiseMsg_14_20
	{
		public ushort code;
		public uint equipId;
		public List<PCustomDataType.PEquipAppraiseArray> appraiseAttr = new List<PCustomDataType.PEquipAppraiseArray>();
		public bool isClear;
		public static int getCode() { return 3604; }

		/// <summary>
		/// isClear follows a variable-length list, so it is read only after every appraiseAttr
		/// entry has been consumed. Reading it before the readLoop call would take part of the list
		/// as the flag.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			equipId = proto_util.readUInt(msdata);
			PCustomDataType.PEquipAppraiseArray.readLoop(msdata, appraiseAttr);
			isClear = proto_util.readBool(msdata);
		}
	}

	public class SmeltInlayMsg_14_21
	{
		public ushort code;
		public static int getCode() { return 3605; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}

	public class SmeltRemoveMsg_14_22
	{
		public ushort code;
		public static int getCode() { return 3606; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}

	public class SmeltGemUpgradeMsg_14_23
	{
		public ushort code;
		public static int getCode() { return 3607; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}

	/// <summary>
	/// opt is the one byte that follows code.
	/// </summary>
	public class SmeltOneKeyGemMsg_14_24
	{
		public ushort code;
		public byte opt;
		public static int getCode() { return 3608; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			opt = proto_util.readUByte(msdata);
		}
	}

	public class SmeltCallMarkTenMsg_14_30
	{
		public ushort code;
		public uint id;
		public ushort markId;
		public byte remainTime;
		public ushort price;
		public byte quality;
		public uint markSoul;
		public uint stopFlag;
		public static int getCode() { return 3614; }

		/// <summary>
		/// The first six reads match SmeltCallMarkMsg_14_14 step for step. markSoul and stopFlag
		/// come after quality, so the two replies share their leading layout.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
			markId = proto_util.readUShort(msdata);
			remainTime = proto_util.readUByte(msdata);
			price = proto_util.readUShort(msdata);
			quality = proto_util.readUByte(msdata);
			markSoul = proto_util.readUInt(msdata);
			stopFlag = proto_util.readUInt(msdata);
		}
	}

	public class SmeltOneKeyMergeMsg_14_31
	{
		public ushort code;
		public static int getCode() { return 3615; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}

	/// <summary>
	/// SmeltChangeJobMsg_14_36 below uses the same three fields in the same order: code, id,
	/// goodsId.
	/// </summary>
	public class SmeltChangeGroupMsg_14_32
	{
		public ushort code;
		public uint id;
		public uint goodsId;
		public static int getCode() { return 3616; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
			goodsId = proto_util.readUInt(msdata);
		}
	}

	public class SmeltAppraiseInfoMsg_14_33
	{
		public List<PCustomDataType.PEquipAppraiseList> list = new List<PCustomDataType.PEquipAppraiseList>();
		public static int getCode() { return 3617; }

		/// <summary>
		/// The body is the list alone, with no code before it. SmeltRefineAddRateMsg_14_35 has the
		/// same shape with PKeyValue entries.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			PCustomDataType.PEquipAppraiseList.readLoop(msdata, list);
		}
	}

	public class SmeltAppraiseSaveMsg_14_34
	{
		public ushort code;
		public uint id;
		public static int getCode() { return 3618; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
		}
	}

	public class SmeltRefineAddRateMsg_14_35
	{
		public List<PCustomDataType.PKeyValue> list = new List<PCustomDataType.PKeyValue>();
		public static int getCode() { return 3619; }

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PKeyValue.readLoop(msdata, list);
		}
	}

	public class SmeltChangeJobMsg_14_36
	{
		public ushort code;
		public uint id;
		public uint goodsId;
		public static int getCode() { return 3620; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
			goodsId = proto_util.readUInt(msdata);
		}
	}

	public class SmeltGemCarveMsg_14_40
	{
		public ushort code;
		public uint newid;
		public static int getCode() { return 3624; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			newid = proto_util.readUInt(msdata);
		}
	}

	public class SmeltDrawRingAttrMsg_14_45
	{
		public ushort code;
		public List<PCustomDataType.PEquipAppraise> list = new List<PCustomDataType.PEquipAppraise>();
		public static int getCode() { return 3629; }

		/// <summary>
		/// The entries here are PEquipAppraise, not the PEquipAppraiseArray used by
		/// SmeltAppraiseMsg_14_20, so the two lists cannot be read with each other's readLoop.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			PCustomDataType.PEquipAppraise.readLoop(msdata, list);
		}
	}
}
