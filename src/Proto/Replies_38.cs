// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace Proto
{
	public class TrumpInfoMsg_38_1
	{
		public List<PCustomDataType.PTrump> list = new List<PCustomDataType.PTrump>();
		/// <summary>
		/// 9729 is 38 × 256 + 1. Each getCode below is 9728 plus the class's sub-id, so 38_34 at
		/// the end gives 9762.
		/// </summary>
		public static int getCode() { return 9729; }

		/// <summary>
		/// The body is only the PTrump list. TrumpUpdateMsg_38_8 has the same layout under a
		/// different code.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			PCustomDataType.PTrump.readLoop(msdata, list);
		}
	}

	public class TrumpGenerateMsg_38_2
	{
		public ushort code;
		public static int getCode() { return 9730; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}

	public class TrumpEvolveMsg_38_3
	{
		public ushort code;
		public static int getCode() { return 9731; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}

	public class TrumpBreakThroughMsg_38_4
	{
		public ushort code;
		public uint id;
		public static int getCode() { return 9732; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
		}
	}

	public class TrumpUpgradeSkillMsg_38_5
	{
		public ushort code;
		public uint id;
		public uint skillId;
		public static int getCode() { return 9733; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
			skillId = proto_util.readUInt(msdata);
		}
	}

	public class TrumpLevelUpMsg_38_6
	{
		public ushort code;
		public static int getCode() { return 9734; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}

	public class TrumpUnderstandSkillMsg_38_7
	{
		public ushort code;
		public uint skillId;
		public static int getCode() { return 9735; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			skillId = proto_util.readUInt(msdata);
		}
	}

	public class TrumpUpdateMsg_38_8
	{
		public List<PCustomDataType.PTrump> updateList = new List<PCustomDataType.PTrump>();
		public static int getCode() { return 9736; }

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PTrump.readLoop(msdata, updateList);
		}
	}

	/// <summary>
	/// read consumes no bytes and leaves msdata where it was, so this message is identified by
	/// getCode alone. TrumpAddTrumpPointMsg_38_10 works the same way.
	/// </summary>
	public class TrumpTrumpPointMsg_38_9
	{
		public static int getCode() { return 9737; }

		public void read(MemoryStream msdata)
		{
		}
	}

	public class TrumpAddTrumpPointMsg_38_10
	{
		public static int getCode() { return 9738; }

		public void read(MemoryStream msdata)
		{
		}
	}

	public class TrumpAddExpMsg_38_11
	{
		public ushort code;
		public static int getCode() { return 9739; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}

	public class TrumpBuyPointMsg_38_12
	{
		public ushort code;
		public static int getCode() { return 9740; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}

	public class TrumpBattleListMsg_38_13
	{
		public int nowGroup;
		public uint mapId;
		public List<PCustomDataType.PTrumpSetInfo> list = new List<PCustomDataType.PTrumpSetInfo>();
		public static int getCode() { return 9741; }

		/// <summary>
		/// nowGroup is read as a signed int and mapId as an unsigned one. Each PTrumpSetInfo in the
		/// list is then decoded by its own read, which includes its nested PTrump list, PBaseAttr,
		/// set and hp.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			nowGroup = proto_util.readInt(msdata);
			mapId = proto_util.readUInt(msdata);
			PCustomDataType.PTrumpSetInfo.readLoop(msdata, list);
		}
	}

	public class TrumpActiveMsg_38_14
	{
		public ushort code;
		public byte type;
		public List<PCustomDataType.PTrumpSet> activeList = new List<PCustomDataType.PTrumpSet>();
		public List<PCustomDataType.PKeyValue> petHpInfo = new List<PCustomDataType.PKeyValue>();
		public static int getCode() { return 9742; }

		/// <summary>
		/// Two lists follow code and type. activeList is read in full before petHpInfo starts.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			type = proto_util.readUByte(msdata);
			PCustomDataType.PTrumpSet.readLoop(msdata, activeList);
			PCustomDataType.PKeyValue.readLoop(msdata, petHpInfo);
		}
	}

	public class TrumpPetFollowMsg_38_17
	{
		public ushort code;
		public static int getCode() { return 9745; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}

	public class TrumpPetHpChangeMsg_38_18
	{
		public ulong rid;
		public List<PCustomDataType.PPetHp> petList = new List<PCustomDataType.PPetHp>();
		public static int getCode() { return 9746; }

		/// <summary>
		/// The body has no code. The ulong rid comes first, then the PPetHp list.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			rid = proto_util.readULong(msdata);
			PCustomDataType.PPetHp.readLoop(msdata, petList);
		}
	}

	public class TrumpGetShowMsg_38_22
	{
		public ushort code;
		public PCustomDataType.PTrump trumpInfo = new PCustomDataType.PTrump();
		public static int getCode() { return 9750; }

		/// <summary>
		/// trumpInfo is a single PTrump read straight into the object created with the instance,
		/// not through readLoop, so it holds exactly one entry.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			trumpInfo.read(msdata);
		}
	}

	public class TrumpArrayOpenIdMsg_38_23
	{
		public byte group;
		public byte set;
		public static int getCode() { return 9751; }

		/// <summary>
		/// group, then set: the same two leading bytes as PTrumpSetSnapshot.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			group = proto_util.readUByte(msdata);
			set = proto_util.readUByte(msdata);
		}
	}

	public class TrumpUseGroupMsg_38_24
	{
		public ushort code;
		public byte group;
		public static int getCode() { return 9752; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			group = proto_util.readUByte(msdata);
		}
	}

	public class TrumpChangeNameMsg_38_25
	{
		public ushort code;
		public uint id;
		public string name = string.Empty;
		public static int getCode() { return 9753; }

		/// <summary>
		/// name is read last, after the fixed-width code and id.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
			name = proto_util.readString(msdata);
		}
	}

	public class TrumpCheckChnameMsg_38_26
	{
		public ushort code;
		public static int getCode() { return 9754; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}

	public class TrumpMarksInfoMsg_38_27
	{
		public byte remainTime;
		public ushort price;
		public static int getCode() { return 9755; }

		public void read(MemoryStream msdata)
		{
			remainTime = proto_util.readUByte(msdata);
			price = proto_util.readUShort(msdata);
		}
	}

	/// <summary>
	/// Its three fields match the first three of SmeltCallMarkMsg_14_14. TrumpCallMarkTenMsg_38_33
	/// starts with the same three and adds time and markSoul.
	/// </summary>
	public class TrumpCallMarkMsg_38_28
	{
		public ushort code;
		public uint id;
		public ushort markId;
		public static int getCode() { return 9756; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
			markId = proto_util.readUShort(msdata);
		}
	}

	public class TrumpRecycleMarkMsg_38_29
	{
		public ushort code;
		public uint id;
		public static int getCode() { return 9757; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
		}
	}

	public class TrumpInlayMarkMsg_38_30
	{
		public ushort code;
		public uint id;
		public static int getCode() { return 9758; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
		}
	}

	public class TrumpUpgradeMarkMsg_38_31
	{
		public ushort code;
		public static int getCode() { return 9759; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}

	/// <summary>
	/// A single uint, the same layout as SmeltSoulMsg_14_18.
	/// </summary>
	public class TrumpSoulMsg_38_32
	{
		public uint soul;
		public static int getCode() { return 9760; }

		public void read(MemoryStream msdata)
		{
			soul = proto_util.readUInt(msdata);
		}
	}

	public class TrumpCallMarkTenMsg_38_33
	{
		public ushort code;
		public uint id;
		public ushort markId;
		public uint time;
		public uint markSoul;
		public static int getCode() { return 9761; }

		/// <summary>
		/// The first three reads match TrumpCallMarkMsg_38_28, and time and markSoul follow as two
		/// more uints.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
			markId = proto_util.readUShort(msdata);
			time = proto_util.readUInt(msdata);
			markSoul = proto_util.readUInt(msdata);
		}
	}

	/// <summary>
	/// Same layout as TrumpUpgradeSkillMsg_38_5: code, id, skillId.
	/// </summary>
	public class TrumpResetSkillMsg_38_34
	{
		public ushort code;
		public uint id;
		public uint skillId;
		public static int getCode() { return 9762; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
			skillId = proto_util.readUInt(msdata);
		}
	}
}
