using System.IO;

namespace Proto
{
	/// <summary>
	/// Request writers of module 1 (sign-in and role choice): each appends its arguments to msdata
	/// in order.
	/// </summary>
	public class Module_1
	{
		/// <summary>Heartbeat: no body; the server answers with its time (LoginHeartMsg_1_0).</summary>
		public static void write_1_0(MemoryStream msdata)
		{
		}

		/// <summary>Sign in: the account name and the chosen server.</summary>
		public static void write_1_1(MemoryStream msdata, string accname, uint serverId)
		{
			proto_util.writeString(msdata, accname);
			proto_util.writeUInt(msdata, serverId);
		}

		/// <summary>Create a role: its name, sex and job.</summary>
		public static void write_1_3(MemoryStream msdata, string name, byte sex, byte job)
		{
			proto_util.writeString(msdata, name);
			proto_util.writeUByte(msdata, sex);
			proto_util.writeUByte(msdata, job);
		}

		/// <summary>Enter the world with the chosen role.</summary>
		public static void write_1_6(MemoryStream msdata, ulong roleId)
		{
			proto_util.writeULong(msdata, roleId);
		}

		/// <summary>A newbie step reached (StatisLog steps).</summary>
		public static void write_1_7(MemoryStream msdata, ushort step)
		{
			proto_util.writeUShort(msdata, step);
		}
	}
}
