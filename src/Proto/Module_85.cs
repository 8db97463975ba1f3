/*
 * Builds module 85 request bodies. Only write_85_3 (an auto-buy flag) and write_85_12 (a ulong
 * role id) write anything; the other six leave the stream as it is.
 */
namespace Proto
{
	using System.IO;
	using UnityEngine;
	
	public class Module_85
	{
		public Module_85()
		{
		}

		public static void   write_85_3(MemoryStream msdata, bool isAutoBuy)
		{
			proto_util.writeBool(msdata, isAutoBuy);   //自动购买
		}

		public static void   write_85_4(MemoryStream msdata)
		{
		}

		public static void   write_85_5(MemoryStream msdata)
		{
		}

		public static void   write_85_6(MemoryStream msdata)
		{
		}

		public static void   write_85_9(MemoryStream msdata)
		{
		}

		public static void   write_85_11(MemoryStream msdata)
		{
		}

		public static void   write_85_12(MemoryStream msdata, ulong roleId)
		{
			proto_util.writeULong(msdata, roleId);   //玩家roleId
		}

		public static void   write_85_14(MemoryStream msdata)
		{
		}
	}
}
