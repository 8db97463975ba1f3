// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace PCustomDataType
{
	/// <summary>
	/// One random-boss entry of nine fields. betBoss is the only list and sits near the end, so
	/// rewardState is read after every betBoss value.
	/// </summary>
	public class PRandomBoss
	{
		public ushort id;
		/// <summary>
		/// bornHour and bornMin are full uint fields, not bytes, so each uses the same read call as
		/// bornBoss and rewardInfo.
		/// </summary>
		public uint bornHour;
		public uint bornMin;
		public byte bossState;
		public uint bornBoss;
		public uint rewardInfo;
		public byte betRate;
		/// <summary>
		/// betBoss holds plain uint values, so it goes through proto_util.readLoopUInt and
		/// writeLoopUInt rather than a per-type readLoop.
		/// </summary>
		public List<uint> betBoss = new List<uint>();
		public byte rewardState;

		public void read(MemoryStream msdata)
		{
			id = Proto.proto_util.readUShort(msdata);
			bornHour = Proto.proto_util.readUInt(msdata);
			bornMin = Proto.proto_util.readUInt(msdata);
			bossState = Proto.proto_util.readUByte(msdata);
			bornBoss = Proto.proto_util.readUInt(msdata);
			rewardInfo = Proto.proto_util.readUInt(msdata);
			betRate = Proto.proto_util.readUByte(msdata);
			Proto.proto_util.readLoopUInt(msdata, betBoss);
			rewardState = Proto.proto_util.readUByte(msdata);
		}

		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUShort(msdata, id);
			Proto.proto_util.writeUInt(msdata, bornHour);
			Proto.proto_util.writeUInt(msdata, bornMin);
			Proto.proto_util.writeUByte(msdata, bossState);
			Proto.proto_util.writeUInt(msdata, bornBoss);
			Proto.proto_util.writeUInt(msdata, rewardInfo);
			Proto.proto_util.writeUByte(msdata, betRate);
			Proto.proto_util.writeLoopUInt(msdata, betBoss);
			Proto.proto_util.writeUByte(msdata, rewardState);
		}

		/// <summary>
		/// n is a short read from the stream. With n = 2, the loop makes two new PRandomBoss
		/// objects and reads each one fully, nested betBoss list included, before adding it.
		/// </summary>
		public static void readLoop(MemoryStream msdata, List<PRandomBoss> p)
		{
			short n = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < n; ++i)
			{
				PRandomBoss tmp = new PRandomBoss();
				tmp.read(msdata);
				p.Add(tmp);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PRandomBoss> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var item in p) item.write(msdata);
		}
	}
}
