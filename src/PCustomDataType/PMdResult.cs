/*
 * Carries one player's result row: role id, name, job, level, kills, deaths, cross-server coin and
 * remaining coin times. The row is serialized through a MemoryStream with proto_util in
 * declaration order. readLoop and writeLoop frame a list of rows as a short count then each row,
 * and DeepCopy round-trips through a scratch stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    [Serializable]
    public class PMdResult
    {
		//	玩家ID
		public ulong roleId;

		//	名称
		public string name = string.Empty;

		//	职业
		public byte job;

		//	角色等级
		public ushort lvl;
		
		//	击杀
		public byte kill;

		//	死亡
		public byte die;

		//	跨服币数量
		public uint crossCoin;

		//	可获得跨服币次数
		public byte coinTimes;

        public PMdResult()
        {
        }

		/// <summary>
		/// Order must match write exactly. kill and die are byte fields read as unsigned bytes, so
		/// each holds 0 to 255.
		/// </summary>
		public void read (MemoryStream msdata)
		{
			roleId = proto_util.readULong(msdata);
			name = proto_util.readString(msdata);
			job = proto_util.readUByte(msdata);
			lvl = proto_util.readUShort(msdata);
			kill = proto_util.readUByte(msdata);
			die = proto_util.readUByte(msdata);
			crossCoin = proto_util.readUInt(msdata);
			coinTimes = proto_util.readUByte(msdata);
		}

		public void write (MemoryStream msdata)
		{
			proto_util.writeULong(msdata, roleId);
			proto_util.writeString(msdata, name);
			proto_util.writeUByte(msdata, job);
			proto_util.writeUShort(msdata, lvl);
			proto_util.writeUByte(msdata, kill);
			proto_util.writeUByte(msdata, die);
			proto_util.writeUInt(msdata, crossCoin);
			proto_util.writeUByte(msdata, coinTimes);
		}

		public static void readLoop (MemoryStream msdata, List<PMdResult> p)
		{
			int count = proto_util.readShort(msdata);
			for (int i = 0; i < count; i ++) {
				PMdResult lp = new PMdResult();
				lp.read(msdata);
				p.Add(lp);
			}
		}

		/// <summary>
		/// Count is cast to short, so only lists of up to 32767 rows read back with the same count.
		/// </summary>
		public static void writeLoop (MemoryStream msdata, List<PMdResult> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PMdResult i in p) {
				i.write(msdata);
			}
		}

		public PMdResult ShallowCopy()
		{
			return (PMdResult)MemberwiseClone();
		}

		public PMdResult DeepCopy()
		{
			MemoryStream ms = new MemoryStream();
			write(ms);
			ms.Position = 0;
			PMdResult copy = new PMdResult();
			copy.read(ms);
			return copy;
		}
    }
}
