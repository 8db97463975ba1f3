/*
 * Holds a map id, a grade byte and an entry count, serialized through proto_util in that order.
 * Per the field note, grade carries several meanings and enterCount is only valid when grade is 0;
 * neither value is interpreted here. readLoop and writeLoop carry lists of these behind a short
 * count, and DeepCopy clones by a write-then-read round trip.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType
{
	/// <summary>
	/// 重点副本信息
	/// </summary>
	[Serializable]
	public class PDungeonDailyInfo
	{
		// 地图ID
		public UInt32 mapid;
		// 副本评分(0n  正常类型最佳评分，1n  日常福利O3N，100以上n用于表示剩余BOSS数)
		public byte grade;
		// 进入次数(grade大于0时无效)
		public byte enterCount;

		public PDungeonDailyInfo()
		{
		}

		public void read(MemoryStream msdata)
		{
			mapid = proto_util.readUInt(msdata);
			grade = proto_util.readUByte(msdata);
			enterCount = proto_util.readUByte(msdata);
		}

		public void write(MemoryStream msdata)
		{
			proto_util.writeUInt(msdata, mapid);
			proto_util.writeUByte(msdata, grade);
			proto_util.writeUByte(msdata, enterCount);
		}

		public static void readLoop(MemoryStream msdata, List<PDungeonDailyInfo> p)
		{
			// Builds one entry per counted record and appends it to p in stream order without
			// clearing p first.
			int len = proto_util.readShort(msdata);
			for (int i = 0; i < len; i++)
			{
				PDungeonDailyInfo data = new PDungeonDailyInfo();
				data.read(msdata);
				p.Add(data);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PDungeonDailyInfo> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach( PDungeonDailyInfo v in p)
			{
				v.write(msdata);
			}
		}

		public PDungeonDailyInfo ShallowCopy()
		{
			// All fields are value types, so the memberwise copy is independent of the original.
			return (PDungeonDailyInfo)base.MemberwiseClone();
		}

		public PDungeonDailyInfo DeepCopy()
		{
			MemoryStream tmp = new MemoryStream();
			this.write(tmp);
			// Rewinds so read starts at mapid rather than at the end of the data write produced.
			tmp.Position = 0;

			PDungeonDailyInfo ret = new PDungeonDailyInfo();
			ret.read(tmp);
			return ret;
		}
	}
}
