/*
 * Moves one record of rank, identity, server and two counters between objects and a proto_util
 * binary stream. read and write list the same six fields in the same order, and no field markers
 * are written, so that order alone fixes the byte layout. Lists of records travel as a 16-bit
 * count followed by the records.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    [System.Serializable]
	public class PPetBattleRank
	{
		public ushort rank;
		public ulong roleId;
		public string name = string.Empty;
		public ushort servId;
		public uint score;
		public uint kill;
		public PPetBattleRank()
		{
		}

		public void read(MemoryStream msdata)
		{
			rank = proto_util.readUShort(msdata);
			roleId = proto_util.readULong(msdata);
			// name is the only variable-length field here, and every field after it depends on
			// proto_util.readString consuming exactly the bytes writeString produced.
			name = proto_util.readString(msdata);
			servId = proto_util.readUShort(msdata);
			score = proto_util.readUInt(msdata);
			kill = proto_util.readUInt(msdata);
		}

		public void write(MemoryStream msdata)
		{
			proto_util.writeUShort(msdata, rank);
			proto_util.writeULong(msdata, roleId);
			proto_util.writeString(msdata, name);
			proto_util.writeUShort(msdata, servId);
			proto_util.writeUInt(msdata, score);
			proto_util.writeUInt(msdata, kill);
		}

		public static void readLoop(MemoryStream msdata,List<PPetBattleRank> p)
		{
			short len = proto_util.readShort(msdata);
			for (int i = 0; i < len; i++)
			{
				PPetBattleRank pcd = new PPetBattleRank();
				pcd.read(msdata);
				p.Add(pcd);
			}
		}

		public static void writeLoop(MemoryStream msdata,List<PPetBattleRank> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PPetBattleRank pcd in p)
			{
				pcd.write(msdata);
			}
		}

		public PPetBattleRank ShallowCopy()
		{
			return (PPetBattleRank)this.MemberwiseClone();
		}

		public PPetBattleRank DeepCopy()
		{
			MemoryStream tempStream = new MemoryStream();
			this.write(tempStream);
			tempStream.Position = 0;
			PPetBattleRank temp =new PPetBattleRank();
			temp.read(tempStream);
			return temp;
		}
	}
}
