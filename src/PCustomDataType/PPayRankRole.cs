/*
 * Encodes and decodes one record through proto_util, including two PKeyValue64 lists that sit on
 * either side of addMin in the byte layout. PPayRankActivity reads and writes it as the element
 * type of its trailing list. The field order in read must mirror write exactly, because the stream
 * carries no field tags and a mismatch misaligns every later value.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    [System.Serializable]
	public class PPayRankRole
	{
		public byte rank;
		public ulong payDiam;
		public ulong id;
		public ushort lvl;
		public byte job;
		public string name = string.Empty;
		public ushort serverId;
		public List<PKeyValue64> reward = new List<PKeyValue64>();
		public ulong addMin;
		public List<PKeyValue64> addReward = new List<PKeyValue64>();
		public PPayRankRole()
		{
		}

		public void read(MemoryStream msdata)
		{
			rank = proto_util.readUByte(msdata);
			payDiam = proto_util.readULong(msdata);
			id = proto_util.readULong(msdata);
			lvl = proto_util.readUShort(msdata);
			job = proto_util.readUByte(msdata);
			name = proto_util.readString(msdata);
			serverId = proto_util.readUShort(msdata);
			// reward is read before addMin and addReward after it, and reordering these three
			// breaks the decoding of anything that write produced.
			PKeyValue64.readLoop(msdata,reward);
			addMin = proto_util.readULong(msdata);
			PKeyValue64.readLoop(msdata,addReward);
		}

		public void write(MemoryStream msdata)
		{
			proto_util.writeUByte(msdata, rank);
			proto_util.writeULong(msdata, payDiam);
			proto_util.writeULong(msdata, id);
			proto_util.writeUShort(msdata, lvl);
			proto_util.writeUByte(msdata, job);
			proto_util.writeString(msdata, name);
			proto_util.writeUShort(msdata, serverId);
			PKeyValue64.writeLoop(msdata,reward);
			proto_util.writeULong(msdata, addMin);
			PKeyValue64.writeLoop(msdata,addReward);
		}

		public static void readLoop(MemoryStream msdata,List<PPayRankRole> p)
		{
			// The count is a signed 16-bit value, so zero or a negative count adds nothing, and
			// new records are appended after whatever p already holds.
			short len = proto_util.readShort(msdata);
			for (int i = 0; i < len; i++)
			{
				PPayRankRole pcd = new PPayRankRole();
				pcd.read(msdata);
				p.Add(pcd);
			}
		}

		public static void writeLoop(MemoryStream msdata,List<PPayRankRole> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PPayRankRole pcd in p)
			{
				pcd.write(msdata);
			}
		}

		public PPayRankRole ShallowCopy()
		{
			return (PPayRankRole)this.MemberwiseClone();
		}

		public PPayRankRole DeepCopy()
		{
			MemoryStream tempStream = new MemoryStream();
			this.write(tempStream);
			tempStream.Position = 0;
			PPayRankRole temp =new PPayRankRole();
			temp.read(tempStream);
			return temp;
		}
	}
}
