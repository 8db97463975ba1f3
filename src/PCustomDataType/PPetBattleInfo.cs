/*
 * Carries a role id, a point byte and a list of PPetBattlePet records through the proto_util
 * binary stream format. read takes the two scalars and then the nested pet list, in the same order
 * as write. DeepCopy round-trips through both methods, so the copy gets its own list elements.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    [System.Serializable]
	public class PPetBattleInfo
	{
		public ulong roleId;
		public byte point;
		public List<PPetBattlePet> petList = new List<PPetBattlePet>();
		public PPetBattleInfo()
		{
		}

		public void read(MemoryStream msdata)
		{
			roleId = proto_util.readULong(msdata);
			point = proto_util.readUByte(msdata);
			PPetBattlePet.readLoop(msdata,petList);
		}

		public void write(MemoryStream msdata)
		{
			proto_util.writeULong(msdata, roleId);
			proto_util.writeUByte(msdata, point);
			PPetBattlePet.writeLoop(msdata,petList);
		}

		public static void readLoop(MemoryStream msdata,List<PPetBattleInfo> p)
		{
			short len = proto_util.readShort(msdata);
			for (int i = 0; i < len; i++)
			{
				PPetBattleInfo pcd = new PPetBattleInfo();
				pcd.read(msdata);
				p.Add(pcd);
			}
		}

		public static void writeLoop(MemoryStream msdata,List<PPetBattleInfo> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PPetBattleInfo pcd in p)
			{
				pcd.write(msdata);
			}
		}

		public PPetBattleInfo ShallowCopy()
		{
			// MemberwiseClone copies the petList reference, so the clone and the original share
			// one list and its pet objects, and DeepCopy gives separate ones.
			return (PPetBattleInfo)this.MemberwiseClone();
		}

		public PPetBattleInfo DeepCopy()
		{
			MemoryStream tempStream = new MemoryStream();
			this.write(tempStream);
			tempStream.Position = 0;
			PPetBattleInfo temp =new PPetBattleInfo();
			temp.read(tempStream);
			return temp;
		}
	}
}
