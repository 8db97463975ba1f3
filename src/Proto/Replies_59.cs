// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace Proto
{
	public class PvpLdStateMsg_59_1
	{
		public byte state;
		public uint time;
		public static int getCode() { return 15105; }

		public void read(MemoryStream msdata)
		{
			// state is a byte and time a uint, which is wider than the ushort time in
			// GuildWarStateMsg_55_1.
			state = proto_util.readUByte(msdata);
			time = proto_util.readUInt(msdata);
		}
	}

	/// <summary>
	/// page and sum are bytes read before the rank list, the same order GuildWarScoreRankMsg_55_6
	/// uses after its guild fields.
	/// </summary>
	public class PvpLdRankMsg_59_2
	{
		public byte page;
		public byte sum;
		public List<PCustomDataType.PPvpLdRank> rank = new List<PCustomDataType.PPvpLdRank>();
		public static int getCode() { return 15106; }

		public void read(MemoryStream msdata)
		{
			page = proto_util.readUByte(msdata);
			sum = proto_util.readUByte(msdata);
			PCustomDataType.PPvpLdRank.readLoop(msdata, rank);
		}
	}

	public class PvpLdSelfInfoMsg_59_3
	{
		/// <summary>
		/// rewardState leads the message, so pos, score and kill are found only after readLoopUByte
		/// has consumed it; each entry is 0 to 255.
		/// </summary>
		public List<byte> rewardState = new List<byte>();
		public byte pos;
		/// <summary>
		/// score is a signed int here but a uint in PvpLdRecordMsg_59_4 and
		/// PvpLdRealRecordMsg_59_5.
		/// </summary>
		public int score;
		public uint kill;
		public static int getCode() { return 15107; }

		public void read(MemoryStream msdata)
		{
			proto_util.readLoopUByte(msdata, rewardState);
			pos = proto_util.readUByte(msdata);
			score = proto_util.readInt(msdata);
			kill = proto_util.readUInt(msdata);
		}
	}

	public class PvpLdRecordMsg_59_4
	{
		public List<PCustomDataType.PPvpLdLog> log = new List<PCustomDataType.PPvpLdLog>();
		public uint score;
		public uint kill;
		public ushort assist;
		public ushort dead;
		public uint time;
		public uint seqKill;
		public uint buffNum;
		public static int getCode() { return 15108; }

		public void read(MemoryStream msdata)
		{
			// The log list comes first, ahead of seven scalars, so any change to the PPvpLdLog
			// element layout shifts every field below.
			PCustomDataType.PPvpLdLog.readLoop(msdata, log);
			score = proto_util.readUInt(msdata);
			kill = proto_util.readUInt(msdata);
			assist = proto_util.readUShort(msdata);
			dead = proto_util.readUShort(msdata);
			time = proto_util.readUInt(msdata);
			seqKill = proto_util.readUInt(msdata);
			buffNum = proto_util.readUInt(msdata);
		}
	}

	public class PvpLdRealRecordMsg_59_5
	{
		/// <summary>
		/// Field order here differs from GuildWarRealRecordMsg_55_8: roleNum leads, kill is a
		/// signed int and hurtAdd a uint, so the two cannot share a reader.
		/// </summary>
		public byte roleNum;
		public ushort dead;
		public int kill;
		public uint score;
		public uint hurtAdd;
		public ushort assist;
		public static int getCode() { return 15109; }

		public void read(MemoryStream msdata)
		{
			roleNum = proto_util.readUByte(msdata);
			dead = proto_util.readUShort(msdata);
			kill = proto_util.readInt(msdata);
			score = proto_util.readUInt(msdata);
			hurtAdd = proto_util.readUInt(msdata);
			assist = proto_util.readUShort(msdata);
		}
	}

	public class PvpLdRecordUpdateMsg_59_6
	{
		/// <summary>
		/// info holds PPvpLdUpdate elements, a different element reader from the PPvpLdLog entries
		/// in PvpLdRecordMsg_59_4.
		/// </summary>
		public List<PCustomDataType.PPvpLdUpdate> info = new List<PCustomDataType.PPvpLdUpdate>();
		public static int getCode() { return 15110; }

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PPvpLdUpdate.readLoop(msdata, info);
		}
	}

	public class PvpLdStartMatchMsg_59_10
	{
		public ushort code;
		public uint cd;
		public static int getCode() { return 15114; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			cd = proto_util.readUInt(msdata);
		}
	}

	public class PvpLdCancelMatchMsg_59_11
	{
		/// <summary>
		/// Only the ushort code is read; any further bytes stay in the stream.
		/// </summary>
		public ushort code;
		public static int getCode() { return 15115; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}

	public class PvpLdGetRewardMsg_59_12
	{
		public ushort code;
		/// <summary>
		/// id is a byte list, so each id is 0 to 255; GuildWarGetRewardMsg_55_10 uses ushort ids
		/// instead.
		/// </summary>
		public List<byte> id = new List<byte>();
		public static int getCode() { return 15116; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			proto_util.readLoopUByte(msdata, id);
		}
	}
}
