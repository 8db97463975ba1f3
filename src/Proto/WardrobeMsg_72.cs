/*
 * Decodes wardrobe replies with ids 72*256+1 = 18433 through 72*256+13 = 18445. Ten of the
 * thirteen replies open with a ushort code and a uint id, then add values for their action:
 * takeoffId, expire, strengthen level and exp, recast level and exp, or lists of PWardrobeEnchant
 * records or ushort pour values. The dye info and full info replies have no code, and the pour
 * cost reply is only a PWardrobePourCost list.
 */
using System.IO;

namespace Proto
{

	/// <summary>
	/// auto gen file, Do not modefy manual!
	/// </summary>



	/// 时装染色信息
	public class WardrobeDyeInfoMsg_72_11
	{
		/// <summary>
		/// Same as the dye reply without its leading code: id, multi and restTime in the same
		/// order.
		/// </summary>
		public uint id;		public byte multi;		public uint restTime;
		public WardrobeDyeInfoMsg_72_11()
		{
		}
		public static int getCode()
		{
			return 18443;
		}
		public void read(MemoryStream msdata)
		{
			id = proto_util.readUInt(msdata);			multi = proto_util.readUByte(msdata);			restTime = proto_util.readUInt(msdata);
		}
	}

	/// 时装染色
	public class WardrobeDyeMsg_72_12
	{
		public ushort code;		public uint id;		public byte multi;		public uint restTime;
		public WardrobeDyeMsg_72_12()
		{
		}
		public static int getCode()
		{
			return 18444;
		}
		public void read(MemoryStream msdata)
		{
			// code comes first, then the same id, multi and restTime fields as the dye info reply.
			code = proto_util.readUShort(msdata);			id = proto_util.readUInt(msdata);			multi = proto_util.readUByte(msdata);			restTime = proto_util.readUInt(msdata);
		}
	}

	/// 时装附魔
	public class WardrobeEnchantMsg_72_6
	{
		public ushort code;		public uint id;
		public System.Collections.Generic.List<PCustomDataType.PWardrobeEnchant> enchantAttr = new System.Collections.Generic.List<PCustomDataType.PWardrobeEnchant>();
		public WardrobeEnchantMsg_72_6()
		{
		}
		public static int getCode()
		{
			return 18438;
		}
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);			id = proto_util.readUInt(msdata);
			// Read after code and id; the recast reply uses the same PWardrobeEnchant type for
			// recastAttr.
			PCustomDataType.PWardrobeEnchant.readLoop(msdata, enchantAttr);
		}
	}

	/// 时装信息
	public class WardrobeInfoMsg_72_1
	{
		public byte type;
		public System.Collections.Generic.List<PCustomDataType.PWardrobe> list = new System.Collections.Generic.List<PCustomDataType.PWardrobe>();
		public WardrobeInfoMsg_72_1()
		{
		}
		public static int getCode()
		{
			return 18433;
		}
		public void read(MemoryStream msdata)
		{
			// type is read before the PWardrobe list.
			type = proto_util.readUByte(msdata);
			PCustomDataType.PWardrobe.readLoop(msdata, list);
		}
	}

	/// 时装一键注灵
	public class WardrobeOnekeyPourMsg_72_10
	{
		public ushort code;		public uint id;
		public System.Collections.Generic.List<ushort> pourList = new System.Collections.Generic.List<ushort>();
		public WardrobeOnekeyPourMsg_72_10()
		{
		}
		public static int getCode()
		{
			return 18442;
		}
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);			id = proto_util.readUInt(msdata);
			// The one-key and single pour replies share this layout: code, id, then a ushort list
			// read by proto_util.readLoopUShort.
			proto_util.readLoopUShort(msdata, pourList);
		}
	}

	///时装注灵消耗
	public class WardrobePourCostMsg_72_8
	{
		public System.Collections.Generic.List<PCustomDataType.PWardrobePourCost> list = new System.Collections.Generic.List<PCustomDataType.PWardrobePourCost>();
		public WardrobePourCostMsg_72_8()
		{
		}
		public static int getCode()
		{
			return 18440;
		}
		public void read(MemoryStream msdata)
		{
			// The whole body is the cost list, with no code or id in front of it.
			PCustomDataType.PWardrobePourCost.readLoop(msdata, list);
		}
	}

	/// 时装注灵
	public class WardrobePourMsg_72_7
	{
		public ushort code;		public uint id;
		public System.Collections.Generic.List<ushort> pourList = new System.Collections.Generic.List<ushort>();
		public WardrobePourMsg_72_7()
		{
		}
		public static int getCode()
		{
			return 18439;
		}
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);			id = proto_util.readUInt(msdata);
			proto_util.readLoopUShort(msdata, pourList);
		}
	}

	/// 穿戴时装
	public class WardrobePutonMsg_72_2
	{
		public ushort code;		public uint id;		public uint takeoffId;
		public WardrobePutonMsg_72_2()
		{
		}
		public static int getCode()
		{
			return 18434;
		}
		public void read(MemoryStream msdata)
		{
			// takeoffId is a second uint, read last after id.
			code = proto_util.readUShort(msdata);			id = proto_util.readUInt(msdata);			takeoffId = proto_util.readUInt(msdata);
		}
	}

	///幻化时装
	public class WardrobeRecastMsg_72_9
	{
		public ushort code;		public uint id;		public ushort recastLvl;		public uint recastExp;
		public System.Collections.Generic.List<PCustomDataType.PWardrobeEnchant> recastAttr = new System.Collections.Generic.List<PCustomDataType.PWardrobeEnchant>();
		public WardrobeRecastMsg_72_9()
		{
		}
		public static int getCode()
		{
			return 18441;
		}
		public void read(MemoryStream msdata)
		{
			// recastLvl is a ushort between two uints, so the order is code, id, recastLvl,
			// recastExp, then recastAttr.
			code = proto_util.readUShort(msdata);			id = proto_util.readUInt(msdata);			recastLvl = proto_util.readUShort(msdata);			recastExp = proto_util.readUInt(msdata);
			PCustomDataType.PWardrobeEnchant.readLoop(msdata, recastAttr);
		}
	}

	/// 续费时装
	public class WardrobeRenewMsg_72_4
	{
		public ushort code;		public uint id;		public uint expire;
		public WardrobeRenewMsg_72_4()
		{
		}
		public static int getCode()
		{
			return 18436;
		}
		public void read(MemoryStream msdata)
		{
			// expire is a raw uint; read does not turn it into a time value.
			code = proto_util.readUShort(msdata);			id = proto_util.readUInt(msdata);			expire = proto_util.readUInt(msdata);
		}
	}

	///时装洗练
	public class WardrobeResetMsg_72_13
	{
		public ushort code;		public uint id;
		public WardrobeResetMsg_72_13()
		{
		}
		public static int getCode()
		{
			return 18445;
		}
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);			id = proto_util.readUInt(msdata);
		}
	}

	/// 时装强化
	public class WardrobeStrenMsg_72_5
	{
		/// <summary>
		/// The six scalars are read as code, id, times, strenLvl, strenExp, expire; times and
		/// strenLvl are single bytes, so each is at most 255.
		/// </summary>
		public ushort code;		public uint id;		public byte times;		public byte strenLvl;		public uint strenExp;		public uint expire;
		public WardrobeStrenMsg_72_5()
		{
		}
		public static int getCode()
		{
			return 18437;
		}
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);			id = proto_util.readUInt(msdata);			times = proto_util.readUByte(msdata);			strenLvl = proto_util.readUByte(msdata);			strenExp = proto_util.readUInt(msdata);			expire = proto_util.readUInt(msdata);
		}
	}

	///脱下时装
	public class WardrobeTakeoffMsg_72_3
	{
		public ushort code;		public uint id;
		public WardrobeTakeoffMsg_72_3()
		{
		}
		public static int getCode()
		{
			return 18435;
		}
		public void read(MemoryStream msdata)
		{
			// Same code-then-id layout as the reset reply (id 18445).
			code = proto_util.readUShort(msdata);			id = proto_util.readUInt(msdata);
		}
	}

}
