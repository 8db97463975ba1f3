// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace Proto
{
	/// <summary>
	/// state and round are bytes and time is a ushort, so time ranges from 0 to 65535 and the other
	/// two from 0 to 255.
	/// </summary>
	public class GuildWarStateMsg_55_1
	{
		public byte state;
		public ushort time;
		public byte round;
		public bool canJoin;
		public static int getCode() { return 14081; }

		public void read(MemoryStream msdata)
		{
			state = proto_util.readUByte(msdata);
			time = proto_util.readUShort(msdata);
			round = proto_util.readUByte(msdata);
			canJoin = proto_util.readBool(msdata);
		}
	}

	/// <summary>
	/// Shares the byte-then-ushort start of GuildWarStateMsg_55_1 but stops after time.
	/// </summary>
	public class GuildWarStartMsg_55_2
	{
		public byte type;
		public ushort time;
		public static int getCode() { return 14082; }

		public void read(MemoryStream msdata)
		{
			type = proto_util.readUByte(msdata);
			time = proto_util.readUShort(msdata);
		}
	}

	public class GuildWarStartMatchMsg_55_4
	{
		public ushort code;
		public static int getCode() { return 14084; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}

	/// <summary>
	/// Five fixed fields come before the rank list, so info can only be decoded after guildPos,
	/// guildScore, guildKill, page and sum are consumed in this order.
	/// </summary>
	public class GuildWarScoreRankMsg_55_6
	{
		public byte guildPos;
		public uint guildScore;
		public uint guildKill;
		/// <summary>
		/// page and sum are bytes, capped at 255 each; sum is not used to size info, which readLoop
		/// fills on its own.
		/// </summary>
		public byte page;
		public byte sum;
		public List<PCustomDataType.PGuildWarScoreRank> info = new List<PCustomDataType.PGuildWarScoreRank>();
		public static int getCode() { return 14086; }

		public void read(MemoryStream msdata)
		{
			guildPos = proto_util.readUByte(msdata);
			guildScore = proto_util.readUInt(msdata);
			guildKill = proto_util.readUInt(msdata);
			page = proto_util.readUByte(msdata);
			sum = proto_util.readUByte(msdata);
			PCustomDataType.PGuildWarScoreRank.readLoop(msdata, info);
		}
	}

	public class GuildWarSelfInfoMsg_55_7
	{
		public uint score;
		/// <summary>
		/// rewardState is filled by readLoopUShort, so each entry is 0 to 65535.
		/// </summary>
		public List<ushort> rewardState = new List<ushort>();
		public static int getCode() { return 14087; }

		public void read(MemoryStream msdata)
		{
			score = proto_util.readUInt(msdata);
			proto_util.readLoopUShort(msdata, rewardState);
		}
	}

	/// <summary>
	/// Eight scalars with no list, in the sequence uint, ushort, ushort, byte, uint, ushort, uint,
	/// uint; a change in any width shifts everything after it.
	/// </summary>
	public class GuildWarRealRecordMsg_55_8
	{
		public uint kill;
		public ushort assist;
		public ushort dead;
		public byte roleNum;
		public uint score;
		/// <summary>
		/// hurtAdd is a ushort here but a uint in PvpLdRealRecordMsg_59_5, so copying the PvpLd
		/// value into this field would cut anything above 65535.
		/// </summary>
		public ushort hurtAdd;
		public uint guildRank;
		public uint guildScore;
		public static int getCode() { return 14088; }

		public void read(MemoryStream msdata)
		{
			kill = proto_util.readUInt(msdata);
			assist = proto_util.readUShort(msdata);
			dead = proto_util.readUShort(msdata);
			roleNum = proto_util.readUByte(msdata);
			score = proto_util.readUInt(msdata);
			hurtAdd = proto_util.readUShort(msdata);
			guildRank = proto_util.readUInt(msdata);
			guildScore = proto_util.readUInt(msdata);
		}
	}

	public class GuildWarRecordUpdateMsg_55_9
	{
		public List<PCustomDataType.PGuildWarRecordUpdate> info = new List<PCustomDataType.PGuildWarRecordUpdate>();
		public static int getCode() { return 14089; }

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PGuildWarRecordUpdate.readLoop(msdata, info);
		}
	}

	public class GuildWarGetRewardMsg_55_10
	{
		public ushort code;
		/// <summary>
		/// id is a list of ushort values, unlike the byte list that PvpLdGetRewardMsg_59_12 reads.
		/// </summary>
		public List<ushort> id = new List<ushort>();
		public static int getCode() { return 14090; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			proto_util.readLoopUShort(msdata, id);
		}
	}

	public class GuildWarTotemRankMsg_55_11
	{
		/// <summary>
		/// The element type is shared with GuildWarResultMsg_55_19.list, so a layout change in
		/// PGuildWarTotemRank affects both replies.
		/// </summary>
		public List<PCustomDataType.PGuildWarTotemRank> list = new List<PCustomDataType.PGuildWarTotemRank>();
		public static int getCode() { return 14091; }

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PGuildWarTotemRank.readLoop(msdata, list);
		}
	}

	public class GuildWarRoleRankMsg_55_12
	{
		public List<PCustomDataType.PGuildWarRoleRank> list = new List<PCustomDataType.PGuildWarRoleRank>();
		public static int getCode() { return 14092; }

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PGuildWarRoleRank.readLoop(msdata, list);
		}
	}

	public class GuildWarRankMsg_55_14
	{
		public List<PCustomDataType.PGuildWarRank> info = new List<PCustomDataType.PGuildWarRank>();
		public static int getCode() { return 14094; }

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PGuildWarRank.readLoop(msdata, info);
		}
	}

	public class GuildWarGiveCollectMsg_55_16
	{
		public ushort code;
		public uint score;
		public static int getCode() { return 14096; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			score = proto_util.readUInt(msdata);
		}
	}

	public class GuildWarResultMsg_55_19
	{
		public uint score;
		public byte pos;
		/// <summary>
		/// list and reward are read back to back after pos, so reward begins only where the totem
		/// rank loop ended.
		/// </summary>
		public List<PCustomDataType.PGuildWarTotemRank> list = new List<PCustomDataType.PGuildWarTotemRank>();
		/// <summary>
		/// PKeyValue lists are also read by FieldBossStatusMsg_58_4 and MarryPrayMsg_61_10.
		/// </summary>
		public List<PCustomDataType.PKeyValue> reward = new List<PCustomDataType.PKeyValue>();
		public static int getCode() { return 14099; }

		public void read(MemoryStream msdata)
		{
			score = proto_util.readUInt(msdata);
			pos = proto_util.readUByte(msdata);
			PCustomDataType.PGuildWarTotemRank.readLoop(msdata, list);
			PCustomDataType.PKeyValue.readLoop(msdata, reward);
		}
	}

	/// <summary>
	/// The payload is a single uint; read consumes nothing else.
	/// </summary>
	public class GuildWarKillTipsMsg_55_20
	{
		public uint score;
		public static int getCode() { return 14100; }

		public void read(MemoryStream msdata)
		{
			score = proto_util.readUInt(msdata);
		}
	}
}
