/*
 * Decodes furnace, holy equipment and star soul messages from a memory stream. Each class pairs a
 * static getCode, which identifies the message, with a read method that fills its public fields
 * from the stream. read uses proto_util for scalar values and the readLoop helpers of
 * PCustomDataType for repeated entries. The codes equal 14 times 256 plus the suffix in the class
 * name; for example, 14_2 gives 3584 + 2 = 3586. read takes bytes from wherever the stream
 * currently stands, so the stream must be placed at the start of the message body before it is
 * called.
 */
namespace Proto
{
	//神炉装备的强化属性信息
	public class SmeltGetEquipInfoMsg_14_2
	{
		/// <summary>
		/// Initialized at construction so readLoop is handed an existing list instead of null.
		/// </summary>
		public System.Collections.Generic.List<PCustomDataType.PEquipPos>	info      =  new System.Collections.Generic.List<PCustomDataType.PEquipPos>();

		public static int getCode()
		{
			// 3586 = 14 * 256 + 2, matching the 14_2 suffix of the class name.
			return 3586;
		}

		public void read(System.IO.MemoryStream msdata)
		{
			// The whole body is the repeated PEquipPos entries, with no leading result code,
			// unlike most messages here.
			PCustomDataType.PEquipPos.readLoop(msdata, info);
		}
		
	}

	//获取制作属性列表
	public class SmeltHolyAppraiseInfoMsg_14_61
	{
		public System.Collections.Generic.List<PCustomDataType.PEquipAppraiseList>	list      =  new System.Collections.Generic.List<PCustomDataType.PEquipAppraiseList>();

		public static int getCode()
		{
			return 3645;
		}

		public void read(System.IO.MemoryStream msdata)
		{
			PCustomDataType.PEquipAppraiseList.readLoop(msdata, list);
		}
		
	}

	//神装制作属性
	public class SmeltHolyAppraiseMsg_14_60
	{
		/// <summary>
		/// Result code, read first; most messages in this module carry it as their leading ushort.
		/// </summary>
		public ushort	code;
		public uint	equipId;
		public byte	repos;
		public bool	isClear;
		public System.Collections.Generic.List<PCustomDataType.PEquipAppraiseArray>	holyAppraiseAttr      =  new System.Collections.Generic.List<PCustomDataType.PEquipAppraiseArray>();

		public static int getCode()
		{
			return 3644;
		}

		public void read(System.IO.MemoryStream msdata)
		{
			// The wire layout fixes the read order: ushort, uint, byte, bool, then the repeated
			// entries. Reordering these reads would misplace every later field.
			code = proto_util.readUShort(msdata);
			equipId = proto_util.readUInt(msdata);
			repos = proto_util.readUByte(msdata);
			isClear = proto_util.readBool(msdata);
			// The repeated attribute arrays come after all the fixed fields, so they are read
			// last.
			PCustomDataType.PEquipAppraiseArray.readLoop(msdata, holyAppraiseAttr);
		}
		
	}

	//保存制作属性
	public class SmeltHolyAppraiseSaveMsg_14_62
	{
		public ushort	code;
		public uint	id;
		public static int getCode()
		{
			return 3646;
		}

		public void read(System.IO.MemoryStream msdata)
		{
			// The body is two fields, the result code followed by a four-byte id.
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
		}
		
	}

	//神装熔炼刷新打开界面
	public class SmeltRefeshRingAttrMsg_14_44
	{
		public ushort	code;
		public static int getCode()
		{
			return 3628;
		}

		public void read(System.IO.MemoryStream msdata)
		{
			// The result code is the only payload of this message.
			code = proto_util.readUShort(msdata);
		}
		
	}

	//神装提炼经验
	public class SmeltRefineExtractMsg_14_46
	{
		public ushort	code;
		public byte	pos;
		public ushort	lvl;
		public uint	exp;
		public static int getCode()
		{
			return 3630;
		}

		public void read(System.IO.MemoryStream msdata)
		{
			// Reads pos as one byte, lvl as two and exp as four, the same layout that
			// SmeltStarSoulStrenMsg_14_52 reads.
			code = proto_util.readUShort(msdata);
			pos = proto_util.readUByte(msdata);
			lvl = proto_util.readUShort(msdata);
			exp = proto_util.readUInt(msdata);
		}
		
	}

	//刷新神装强化属性
	public class SmeltRefreshRingStrenAttrMsg_14_42
	{
		public ushort	code;
		/// <summary>
		/// Holds a single PEquipAppraise rather than a list; its own read fills it in place after
		/// the code.
		/// </summary>
		public PCustomDataType.PEquipAppraise	list      =  new PCustomDataType.PEquipAppraise();

		public static int getCode()
		{
			// Returns the same value as SmeltRingStrenRefreshAttrMsg_14_42. That class's body
			// starts with a byte pos instead of a ushort code, so the two layouts are not
			// interchangeable.
			return 3626;
		}

		public void read(System.IO.MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			list.read(msdata);
		}
		
	}

	//神装重置属性
	public class SmeltResetRingAttrMsg_14_47
	{
		public ushort	code;
		public static int getCode()
		{
			return 3631;
		}

		public void read(System.IO.MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
		
	}

	//神装熔炼刷新打开界面
	public class SmeltRingRefreshedMultAttrsMsg_14_48
	{
		public System.Collections.Generic.List<PCustomDataType.PEquipAppraise>	list      =  new System.Collections.Generic.List<PCustomDataType.PEquipAppraise>();

		public static int getCode()
		{
			return 3632;
		}

		public void read(System.IO.MemoryStream msdata)
		{
			// The body is only the repeated PEquipAppraise entries, with no result code.
			PCustomDataType.PEquipAppraise.readLoop(msdata, list);
		}
		
	}

	//神装熔炼属性
	public class SmeltRingStrenRefreshAttrMsg_14_42
	{
		public byte	pos;
		public System.Collections.Generic.List<PCustomDataType.PEquipAppraise>	list      =  new System.Collections.Generic.List<PCustomDataType.PEquipAppraise>();

		public static int getCode()
		{
			return 3626;
		}

		public void read(System.IO.MemoryStream msdata)
		{
			// pos precedes the list, and no result code is read for this message.
			pos = proto_util.readUByte(msdata);
			PCustomDataType.PEquipAppraise.readLoop(msdata, list);
		}
		
	}

	//神装熔炼次数(0-多少次有免费熔炼)
	public class SmeltRingStrenTimesMsg_14_41
	{
		public uint	n;
		public static int getCode()
		{
			return 3625;
		}

		public void read(System.IO.MemoryStream msdata)
		{
			// The full body is n, a four-byte unsigned value.
			n = proto_util.readUInt(msdata);
		}
		
	}

	//保存神魔星魂培养
	public class SmeltSaveTrainMsg_14_57
	{
		public ushort	code;
		public uint	id;
		public static int getCode()
		{
			return 3641;
		}

		public void read(System.IO.MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
		}
		
	}

	//神魔炉I 雕刻
	public class SmeltStarSoulCarveMsg_14_63
	{
		public ushort	code;
		public uint	id;
		public byte carveColor;
		public static int getCode()
		{
			return 3647;
		}

		public void read(System.IO.MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
			// carveColor follows id as a single byte and ends the message.
			carveColor = proto_util.readUByte(msdata);
		}
		
	}

	//神魔炉I 附魔
	public class SmeltStarSoulEnchantMsg_14_59
	{
		public ushort	code;
		public uint	id;
		public byte	replacePos;
		public uint	addRate;
		public System.Collections.Generic.List<PCustomDataType.PEquipAppraise>	newAttr      =  new System.Collections.Generic.List<PCustomDataType.PEquipAppraise>();

		public static int getCode()
		{
			return 3643;
		}

		public void read(System.IO.MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
			// replacePos and addRate sit between id and the repeated newAttr entries, so they must
			// be read before readLoop.
			replacePos = proto_util.readUByte(msdata);
			addRate = proto_util.readUInt(msdata);
			PCustomDataType.PEquipAppraise.readLoop(msdata, newAttr);
		}
		
	}

	//神魔星魂 锁定属性
	public class SmeltStarSoulLockMsg_14_53
	{
		public ushort	code;
		public uint	id;
		public bool	isLock;
		public static int getCode()
		{
			return 3637;
		}

		public void read(System.IO.MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
			// isLock is the trailing bool after the id.
			isLock = proto_util.readBool(msdata);
		}
		
	}

	//星魂上下位置切换
	public class SmeltStarSoulMovePosMsg_14_54
	{
		public ushort	code;
		public static int getCode()
		{
			return 3638;
		}

		public void read(System.IO.MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
		
	}

	//星魂一键穿/下
	public class SmeltStarSoulOneKeyPutOnOffMsg_14_51
	{
		public ushort	code;
		public static int getCode()
		{
			return 3635;
		}

		public void read(System.IO.MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
		
	}

	//星魂穿/下
	public class SmeltStarSoulPutOnOffMsg_14_50
	{
		public ushort	code;
		public static int getCode()
		{
			return 3634;
		}

		public void read(System.IO.MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
		
	}

	//神魔炉II 熔炼
	public class SmeltStarSoulSmeltMsg_14_49
	{
		public ushort	code;
		public uint	id;
		public byte	state;
		public uint	addRate;
		public static int getCode()
		{
			return 3633;
		}

		public void read(System.IO.MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
			// state is read as one byte before the four-byte addRate.
			state = proto_util.readUByte(msdata);
			addRate = proto_util.readUInt(msdata);
		}
		
	}

	//神魔炉提炼
	public class SmeltStarSoulStrenMsg_14_52
	{
		public ushort	code;
		public byte	pos;
		public ushort	lvl;
		public uint	exp;
		public static int getCode()
		{
			return 3636;
		}

		public void read(System.IO.MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			pos = proto_util.readUByte(msdata);
			lvl = proto_util.readUShort(msdata);
			exp = proto_util.readUInt(msdata);
		}
		
	}

	public class SmeltStrenRingMsg_14_43
	{
		public ushort	code;
		public static int getCode()
		{
			// 3627 = 3584 + 43.
			return 3627;
		}

		public void read(System.IO.MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
		
	}

	//神魔炉洗练
	public class SmeltTemperMsg_14_64
	{
		public ushort	code;
		public static int getCode()
		{
			return 3648;
		}

		public void read(System.IO.MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
		
	}

	//洗练缓存属性为当前属性
	public class SmeltTemperSaveMsg_14_65
	{
		public ushort	code;
		public static int getCode()
		{
			return 3649;
		}

		public void read(System.IO.MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
		
	}

	public class SmeltTemperUpgradeMsg_14_66
	{
		public ushort	code;
		public static int getCode()
		{
			// 3650 = 3584 + 66, the highest code among these classes.
			return 3650;
		}

		public void read(System.IO.MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
		
	}

	//神魔炉II 培养属性
	public class SmeltTrainAttrsMsg_14_55
	{
		public System.Collections.Generic.List<PCustomDataType.PTrainAttr>	list      =  new System.Collections.Generic.List<PCustomDataType.PTrainAttr>();

		public static int getCode()
		{
			return 3639;
		}

		public void read(System.IO.MemoryStream msdata)
		{
			// The body is only the repeated PTrainAttr entries. SmeltTrainMsg_14_56 reads the same
			// element type after its flags.
			PCustomDataType.PTrainAttr.readLoop(msdata, list);
		}
		
	}

	//神魔炉II 培养
	public class SmeltTrainMsg_14_56
	{
		public ushort	code;
		public bool	autoTrain;
		public bool	isSave;
		public System.Collections.Generic.List<PCustomDataType.PTrainAttr>	list      =  new System.Collections.Generic.List<PCustomDataType.PTrainAttr>();

		public static int getCode()
		{
			return 3640;
		}

		public void read(System.IO.MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			// Two bools come between the code and the attribute list: autoTrain first, then
			// isSave.
			autoTrain = proto_util.readBool(msdata);
			isSave = proto_util.readBool(msdata);
			PCustomDataType.PTrainAttr.readLoop(msdata, list);
		}
		
	}

	//神魔炉II 培训升级
	public class SmeltTrainUpgradeMsg_14_58
	{
		public ushort	code;
		public uint	id;
		public byte	trainLvl;
		public static int getCode()
		{
			return 3642;
		}

		public void read(System.IO.MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
			// trainLvl is one byte and is read last.
			trainLvl = proto_util.readUByte(msdata);
		}
		
	}

}
