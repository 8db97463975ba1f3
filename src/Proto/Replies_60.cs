// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace Proto
{
	/// <summary>
	/// Eleven values with one list near the front: lvl and exp, then posList, then eight scalars
	/// whose positions depend on how far posList's loop read.
	/// </summary>
	public class ZifuInfoMsg_60_1
	{
		public ushort lvl;
		public uint exp;
		public List<PCustomDataType.PZifuPos> posList = new List<PCustomDataType.PZifuPos>();
		public uint expReward;
		public uint goldReward;
		public uint refineMax;
		public uint refineNum;
		public uint attackMax;
		public uint attackNum;
		/// <summary>
		/// state is the only byte in this message and must stay between attackNum and refreshCost.
		/// </summary>
		public byte state;
		public uint refreshCost;
		/// <summary>
		/// 15361 = 60 * 256 + 1; by the same rule ZifuAttackListMsg_60_8 gives 15368 and
		/// ZifuLogMsg_60_12 gives 15372.
		/// </summary>
		public static int getCode() { return 15361; }

		public void read(MemoryStream msdata)
		{
			lvl = proto_util.readUShort(msdata);
			exp = proto_util.readUInt(msdata);
			PCustomDataType.PZifuPos.readLoop(msdata, posList);
			expReward = proto_util.readUInt(msdata);
			goldReward = proto_util.readUInt(msdata);
			refineMax = proto_util.readUInt(msdata);
			refineNum = proto_util.readUInt(msdata);
			attackMax = proto_util.readUInt(msdata);
			attackNum = proto_util.readUInt(msdata);
			state = proto_util.readUByte(msdata);
			refreshCost = proto_util.readUInt(msdata);
		}
	}

	public class ZifuAttackListMsg_60_8
	{
		public List<PCustomDataType.PZifuAttack> list = new List<PCustomDataType.PZifuAttack>();
		/// <summary>
		/// attackMax and attackNum come after the list here but after refineNum in
		/// ZifuInfoMsg_60_1; both have the same uint width.
		/// </summary>
		public uint attackMax;
		public uint attackNum;
		public static int getCode() { return 15368; }

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PZifuAttack.readLoop(msdata, list);
			attackMax = proto_util.readUInt(msdata);
			attackNum = proto_util.readUInt(msdata);
		}
	}

	public class ZifuLogMsg_60_12
	{
		/// <summary>
		/// type precedes the log list, so it is known before any PZifuLog entry is read.
		/// </summary>
		public byte type;
		public List<PCustomDataType.PZifuLog> list = new List<PCustomDataType.PZifuLog>();
		public static int getCode() { return 15372; }

		public void read(MemoryStream msdata)
		{
			type = proto_util.readUByte(msdata);
			PCustomDataType.PZifuLog.readLoop(msdata, list);
		}
	}
}
