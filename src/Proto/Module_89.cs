/*
 * Builds module 89 bodies, one per method: nothing, a uint player id, or an invite code string.
 */
namespace Proto
{
	using System.IO;
	using UnityEngine;
	
	public class Module_89
	{
		public Module_89()
		{
		}

		public static void   write_89_2(MemoryStream msdata)
		{
		}

		/// <summary>
		/// targetId is a uint here, whereas the role ids in the other modules are ulong.
		/// </summary>
		public static void   write_89_3(MemoryStream msdata, uint targetId)
		{
			proto_util.writeUInt(msdata, targetId);   //奖励玩家id
		}

		public static void   write_89_4(MemoryStream msdata, string inviteCode)
		{
			proto_util.writeString(msdata, inviteCode);   //邀请码
		}
	}
}
