/*
 * Builds module 81 request bodies for bag operations, naming a bag type byte and, where needed, an
 * item id, written in parameter order. write_81_6 and write_81_12 write nothing.
 */
namespace Proto
{
	using System.IO;
	using UnityEngine;
	
	public class Module_81
	{
		public Module_81()
		{
		}

		public static void   write_81_1(MemoryStream msdata, byte repos)
		{
			proto_util.writeUByte(msdata, repos);   //背包类型
		}

		/// <summary>
		/// The order is source bag, item id, target bag, then target position; pos is a ushort, so
		/// positions up to 65535 fit.
		/// </summary>
		public static void   write_81_3(MemoryStream msdata, byte fromRepos, uint id, byte toRepos, ushort pos)
		{
			proto_util.writeUByte(msdata, fromRepos);   //源背包类型
			proto_util.writeUInt(msdata, id);   //物品id
			proto_util.writeUByte(msdata, toRepos);   //目标背包类型
			proto_util.writeUShort(msdata, pos);   //位置
		}

		/// <summary>
		/// The two bag/id pairs are written pair by pair, A before B, rather than both bags first.
		/// </summary>
		public static void   write_81_4(MemoryStream msdata, byte reposA, uint ida, byte reposB, uint idb)
		{
			proto_util.writeUByte(msdata, reposA);   //背包类型A
			proto_util.writeUInt(msdata, ida);   //id1
			proto_util.writeUByte(msdata, reposB);   //背包类型B
			proto_util.writeUInt(msdata, idb);   //id2
		}

		/// <summary>
		/// Uses the same bag-and-id prefix as write_81_3, followed by the autoEat byte.
		/// </summary>
		public static void   write_81_5(MemoryStream msdata, byte repos, uint id, byte autoEat)
		{
			proto_util.writeUByte(msdata, repos);   //背包类型
			proto_util.writeUInt(msdata, id);   //物品id
			proto_util.writeUByte(msdata, autoEat);   //0:取消 1:设置
		}

		public static void   write_81_6(MemoryStream msdata)
		{
		}

		public static void   write_81_7(MemoryStream msdata, uint soulId)
		{
			proto_util.writeUInt(msdata, soulId);   //合成目标魂侍id
		}

		/// <summary>
		/// Sends autoEat without a bag or an item, unlike write_81_5.
		/// </summary>
		public static void   write_81_11(MemoryStream msdata, byte autoEat)
		{
			proto_util.writeUByte(msdata, autoEat);   //0:取消 1:设置
		}

		public static void   write_81_12(MemoryStream msdata)
		{
		}
	}
}
