// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace PCustomDataType
{
	/// <summary>
	/// Serializes a record of a map id, x and y coordinates, two ids, two byte counters, a pass
	/// flag and a uint list named reward, in that order. The list goes last and is handled by
	/// Proto.proto_util.readLoopUInt and writeLoopUInt, since its elements are plain uint values
	/// with no read or write of their own.
	/// </summary>
	public class PStarMazeInfo
	{
		public uint mapid;
		public ushort x;
		public ushort y;
		public uint id;
		public uint npcid;
		public byte curNum;
		/// <summary>
		/// curNum and maxNum are single bytes, so each holds 0 to 255.
		/// </summary>
		public byte maxNum;
		public bool isPass;
		/// <summary>
		/// read passes this existing list to readLoopUInt instead of assigning a new one, so read
		/// belongs on a newly built instance.
		/// </summary>
		public List<uint> reward = new List<uint>();

		public void read(MemoryStream msdata)
		{
			mapid = Proto.proto_util.readUInt(msdata);
			x = Proto.proto_util.readUShort(msdata);
			y = Proto.proto_util.readUShort(msdata);
			id = Proto.proto_util.readUInt(msdata);
			npcid = Proto.proto_util.readUInt(msdata);
			curNum = Proto.proto_util.readUByte(msdata);
			maxNum = Proto.proto_util.readUByte(msdata);
			isPass = Proto.proto_util.readBool(msdata);
			Proto.proto_util.readLoopUInt(msdata, reward);
		}

		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUInt(msdata, mapid);
			Proto.proto_util.writeUShort(msdata, x);
			Proto.proto_util.writeUShort(msdata, y);
			Proto.proto_util.writeUInt(msdata, id);
			Proto.proto_util.writeUInt(msdata, npcid);
			Proto.proto_util.writeUByte(msdata, curNum);
			Proto.proto_util.writeUByte(msdata, maxNum);
			Proto.proto_util.writeBool(msdata, isPass);
			Proto.proto_util.writeLoopUInt(msdata, reward);
		}

		public static void readLoop(MemoryStream msdata, List<PStarMazeInfo> p)
		{
			short n = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < n; ++i)
			{
				PStarMazeInfo tmp = new PStarMazeInfo();
				tmp.read(msdata);
				p.Add(tmp);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PStarMazeInfo> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var item in p) item.write(msdata);
		}
	}
}
