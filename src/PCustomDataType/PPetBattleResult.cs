/*
 * Encodes and decodes one record of identity strings, three status bytes and a PKeyValue reward
 * list through proto_util on a MemoryStream. write emits the fields in the order read expects,
 * with the reward list last. readLoop and writeLoop repeat that for each record behind a 16-bit
 * count. DeepCopy builds an independent copy, including new reward elements, by writing to a
 * temporary stream and reading it back.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    [System.Serializable]
	public class PPetBattleResult
	{
		public ulong roleId;
		public string name = string.Empty;
		public byte job;
		public string customIcon = string.Empty;
		public byte result;
		public byte point;
		public byte reason;
		public List<PKeyValue> reward = new List<PKeyValue>();
		public PPetBattleResult()
		{
		}

		public void read(MemoryStream msdata)
		{
			roleId = proto_util.readULong(msdata);
			name = proto_util.readString(msdata);
			job = proto_util.readUByte(msdata);
			customIcon = proto_util.readString(msdata);
			result = proto_util.readUByte(msdata);
			point = proto_util.readUByte(msdata);
			reason = proto_util.readUByte(msdata);
			// The reward list is the last field, so any field added to write after it must also be
			// read after this call.
			PKeyValue.readLoop(msdata,reward);
		}

		public void write(MemoryStream msdata)
		{
			proto_util.writeULong(msdata, roleId);
			proto_util.writeString(msdata, name);
			proto_util.writeUByte(msdata, job);
			proto_util.writeString(msdata, customIcon);
			proto_util.writeUByte(msdata, result);
			proto_util.writeUByte(msdata, point);
			proto_util.writeUByte(msdata, reason);
			PKeyValue.writeLoop(msdata,reward);
		}

		public static void readLoop(MemoryStream msdata,List<PPetBattleResult> p)
		{
			short len = proto_util.readShort(msdata);
			for (int i = 0; i < len; i++)
			{
				PPetBattleResult pcd = new PPetBattleResult();
				pcd.read(msdata);
				p.Add(pcd);
			}
		}

		public static void writeLoop(MemoryStream msdata,List<PPetBattleResult> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PPetBattleResult pcd in p)
			{
				pcd.write(msdata);
			}
		}

		public PPetBattleResult ShallowCopy()
		{
			// The clone shares the reward list with the original.
			return (PPetBattleResult)this.MemberwiseClone();
		}

		public PPetBattleResult DeepCopy()
		{
			MemoryStream tempStream = new MemoryStream();
			this.write(tempStream);
			tempStream.Position = 0;
			PPetBattleResult temp =new PPetBattleResult();
			temp.read(tempStream);
			return temp;
		}
	}
}
