/*
 * Decodes GoddnessLight activity messages, with ids 75*256+1 = 19201 through 19205. The state and
 * info replies both open with a type byte and a restTime uint, and info then adds awardExp,
 * blessState and coupleAddition. The start and stop bless replies carry only a ushort code.
 */
using System.IO;

namespace Proto
{

	/// <summary>
	/// auto gen file, Do not modefy manual!
	/// </summary>



	///女神之光活动状态
	public class GoddnessLightActivityStateMsg_75_1
	{
		public byte type;		public uint restTime;
		public GoddnessLightActivityStateMsg_75_1()
		{
		}
		public static int getCode()
		{
			return 19201;
		}
		public void read(MemoryStream msdata)
		{
			type = proto_util.readUByte(msdata);			restTime = proto_util.readUInt(msdata);
		}
	}

	///女神之光活动增加修为
	public class GoddnessLightAddExpMsg_75_5
	{
		/// <summary>
		/// value is a uint, so it ranges from 0 to 4294967295.
		/// </summary>
		public uint value;
		public GoddnessLightAddExpMsg_75_5()
		{
		}
		public static int getCode()
		{
			return 19205;
		}
		public void read(MemoryStream msdata)
		{
			value = proto_util.readUInt(msdata);
		}
	}

	///女神之光活动信息
	public class GoddnessLightInfoMsg_75_2
	{
		public byte type;		public uint restTime;		public uint awardExp;		public byte blessState;		public byte coupleAddition;
		public GoddnessLightInfoMsg_75_2()
		{
		}
		public static int getCode()
		{
			return 19202;
		}
		public void read(MemoryStream msdata)
		{
			// The order on the stream is type, restTime, awardExp, blessState, coupleAddition; the
			// two byte fields come last.
			type = proto_util.readUByte(msdata);			restTime = proto_util.readUInt(msdata);			awardExp = proto_util.readUInt(msdata);			blessState = proto_util.readUByte(msdata);			coupleAddition = proto_util.readUByte(msdata);
		}
	}

	///女神之光活动开始祈福
	public class GoddnessLightStartBlessMsg_75_3
	{
		public ushort code;
		public GoddnessLightStartBlessMsg_75_3()
		{
		}
		public static int getCode()
		{
			return 19203;
		}
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}

	///女神之光活动手动停止祈福
	public class GoddnessLightStopBlessMsg_75_4
	{
		public ushort code;
		public GoddnessLightStopBlessMsg_75_4()
		{
		}
		public static int getCode()
		{
			return 19204;
		}
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}

}
