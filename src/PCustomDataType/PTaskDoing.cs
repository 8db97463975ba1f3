// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace PCustomDataType
{
	/// <summary>
	/// Serializes a task entry of taskId, state, a nested list of PTaskTrack, npcInfo and
	/// remainTime, in that order. The PTaskTrack list sits in the middle, so npcInfo and remainTime
	/// are reached only after every track record has been read through PTaskTrack.readLoop.
	/// </summary>
	public class PTaskDoing
	{
		public uint taskId;
		public byte state;
		public List<PCustomDataType.PTaskTrack> track = new List<PCustomDataType.PTaskTrack>();
		public uint npcInfo;
		/// <summary>
		/// remainTime is a single byte, so it holds 0 to 255.
		/// </summary>
		public byte remainTime;

		public void read(MemoryStream msdata)
		{
			taskId = Proto.proto_util.readUInt(msdata);
			state = Proto.proto_util.readUByte(msdata);
			PCustomDataType.PTaskTrack.readLoop(msdata, track);
			npcInfo = Proto.proto_util.readUInt(msdata);
			remainTime = Proto.proto_util.readUByte(msdata);
		}

		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUInt(msdata, taskId);
			Proto.proto_util.writeUByte(msdata, state);
			PCustomDataType.PTaskTrack.writeLoop(msdata, track);
			Proto.proto_util.writeUInt(msdata, npcInfo);
			Proto.proto_util.writeUByte(msdata, remainTime);
		}

		public static void readLoop(MemoryStream msdata, List<PTaskDoing> p)
		{
			// A negative count reads no tasks.
			short n = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < n; ++i)
			{
				PTaskDoing tmp = new PTaskDoing();
				tmp.read(msdata);
				p.Add(tmp);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PTaskDoing> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var item in p) item.write(msdata);
		}
	}
}
