/*
 * Builds module 86 request bodies; write_86_1 writes nothing, and write_86_2 writes a flag
 * followed by two bytes.
 */
namespace Proto
{
	using System.IO;
	using UnityEngine;
	
	public class Module_86
	{
		public Module_86()
		{
		}

		public static void   write_86_1(MemoryStream msdata)
		{
		}

		/// <summary>
		/// useGoods, type and lvl go out in that order.
		/// </summary>
		public static void   write_86_2(MemoryStream msdata, bool useGoods, byte type, byte lvl)
		{
			proto_util.writeBool(msdata, useGoods);   //是否消耗道具复活，
			proto_util.writeUByte(msdata, type);   //0-神灵护体，1-经典模式,2-当前关卡
			proto_util.writeUByte(msdata, lvl);   //0-6 表示最新经典模式关卡
		}
	}
}
