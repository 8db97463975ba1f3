// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace Proto
{
	public class PowerInfoMsg_56_1
	{
		/// <summary>
		/// type is read before the list, so it arrives ahead of every PPower entry.
		/// </summary>
		public byte type;
		public List<PCustomDataType.PPower> list = new List<PCustomDataType.PPower>();
		public static int getCode() { return 14337; }

		public void read(MemoryStream msdata)
		{
			type = proto_util.readUByte(msdata);
			// PPower elements here and in PowerUpdateMsg_56_2 go through the same readLoop, so
			// both lists share one element layout.
			PCustomDataType.PPower.readLoop(msdata, list);
		}
	}

	public class PowerUpdateMsg_56_2
	{
		public List<PCustomDataType.PPower> list = new List<PCustomDataType.PPower>();
		/// <summary>
		/// isSpec comes after the list on the wire, so its value is known only once every PPower
		/// element has been consumed.
		/// </summary>
		public bool isSpec;
		public static int getCode() { return 14338; }

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PPower.readLoop(msdata, list);
			isSpec = proto_util.readBool(msdata);
		}
	}

	public class PowerRemoveMsg_56_3
	{
		public byte repos;
		/// <summary>
		/// list holds uint values filled by readLoopUInt after the byte repos.
		/// </summary>
		public List<uint> list = new List<uint>();
		public static int getCode() { return 14339; }

		public void read(MemoryStream msdata)
		{
			repos = proto_util.readUByte(msdata);
			proto_util.readLoopUInt(msdata, list);
		}
	}

	/// <summary>
	/// PowerInlayMsg_56_4 through PowerCombineMsg_56_7 share one layout, a single ushort code, so
	/// only getCode (14340 to 14343) tells them apart.
	/// </summary>
	public class PowerInlayMsg_56_4
	{
		public ushort code;
		public static int getCode() { return 14340; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}

	public class PowerOneKeyInlayMsg_56_5
	{
		public ushort code;
		public static int getCode() { return 14341; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}

	public class PowerEatMsg_56_6
	{
		public ushort code;
		public static int getCode() { return 14342; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}

	public class PowerCombineMsg_56_7
	{
		public ushort code;
		public static int getCode() { return 14343; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}
}
