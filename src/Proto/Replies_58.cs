// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace Proto
{
	/// <summary>
	/// info is never null after construction, because readLoop receives the existing list and
	/// cannot replace the field.
	/// </summary>
	public class FieldBossInfoMsg_58_1
	{
		public List<PCustomDataType.PFieldBoss> info = new List<PCustomDataType.PFieldBoss>();
		public static int getCode() { return 14849; }

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PFieldBoss.readLoop(msdata, info);
		}
	}

	public class FieldBossEnemyNumMsg_58_2
	{
		/// <summary>
		/// num here and ratio in FieldBossHurtRatioMsg_58_3 are signed ints read with readInt, so
		/// negative values pass through unchanged.
		/// </summary>
		public int num;
		public static int getCode() { return 14850; }

		public void read(MemoryStream msdata)
		{
			num = proto_util.readInt(msdata);
		}
	}

	public class FieldBossHurtRatioMsg_58_3
	{
		public int ratio;
		public static int getCode() { return 14851; }

		public void read(MemoryStream msdata)
		{
			ratio = proto_util.readInt(msdata);
		}
	}

	public class FieldBossStatusMsg_58_4
	{
		public List<PCustomDataType.PKeyValue> list = new List<PCustomDataType.PKeyValue>();
		public static int getCode() { return 14852; }

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PKeyValue.readLoop(msdata, list);
		}
	}

	public class FieldBossShowIconMsg_58_5
	{
		/// <summary>
		/// show is read with readBool and is the whole payload.
		/// </summary>
		public bool show;
		public static int getCode() { return 14853; }

		public void read(MemoryStream msdata)
		{
			show = proto_util.readBool(msdata);
		}
	}

	public class FieldBossTargetMsg_58_6
	{
		/// <summary>
		/// name starts as string.Empty and is replaced by whatever readString returns.
		/// </summary>
		public string name = string.Empty;
		public static int getCode() { return 14854; }

		public void read(MemoryStream msdata)
		{
			name = proto_util.readString(msdata);
		}
	}
}
