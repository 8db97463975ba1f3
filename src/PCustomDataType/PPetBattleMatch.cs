/*
 * Serializes one record of ids, strings and a list of uint values to and from a MemoryStream
 * through proto_util. Strings and the uint list go through proto_util helpers, and the other
 * fields are fixed-width values written in declaration order. readLoop and writeLoop wrap many
 * records behind a 16-bit count.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    [System.Serializable]
	public class PPetBattleMatch
	{
		public ulong roleId;
		public string name = string.Empty;
		public ushort lvl;
		public byte job;
		public string customIcon = string.Empty;
		public List<uint> petArray = new List<uint>();
		public PPetBattleMatch()
		{
		}

		public void read(MemoryStream msdata)
		{
			roleId = proto_util.readULong(msdata);
			name = proto_util.readString(msdata);
			lvl = proto_util.readUShort(msdata);
			job = proto_util.readUByte(msdata);
			customIcon = proto_util.readString(msdata);
			// petArray is filled by proto_util.readLoopUInt, not a per-record loop, because its
			// elements are bare uint values.
			proto_util.readLoopUInt(msdata,petArray);
		}

		public void write(MemoryStream msdata)
		{
			proto_util.writeULong(msdata, roleId);
			proto_util.writeString(msdata, name);
			proto_util.writeUShort(msdata, lvl);
			proto_util.writeUByte(msdata, job);
			proto_util.writeString(msdata, customIcon);
			proto_util.writeLoopUInt(msdata,petArray);
		}

		public static void readLoop(MemoryStream msdata,List<PPetBattleMatch> p)
		{
			short len = proto_util.readShort(msdata);
			for (int i = 0; i < len; i++)
			{
				PPetBattleMatch pcd = new PPetBattleMatch();
				pcd.read(msdata);
				p.Add(pcd);
			}
		}

		public static void writeLoop(MemoryStream msdata,List<PPetBattleMatch> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PPetBattleMatch pcd in p)
			{
				pcd.write(msdata);
			}
		}

		public PPetBattleMatch ShallowCopy()
		{
			return (PPetBattleMatch)this.MemberwiseClone();
		}

		public PPetBattleMatch DeepCopy()
		{
			// The temporary stream holds the encoded bytes only until they are read back, and
			// rewinding to zero before read is what lets the copy see them.
			MemoryStream tempStream = new MemoryStream();
			this.write(tempStream);
			tempStream.Position = 0;
			PPetBattleMatch temp =new PPetBattleMatch();
			temp.read(tempStream);
			return temp;
		}
	}
}
