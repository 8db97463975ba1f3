/*
 * Decodes two replies: a delete reply with a ushort code and a uint id (76*256+9 = 19465), and an
 * enter reply with only a code (19459).
 */
using System.IO;

namespace Proto
{

	/// <summary>
	/// auto gen file, Do not modefy manual!
	/// </summary>


	///家族宣言会话删除
	public class ZoneDeleteMessageMsg_76_9
	{
		public ushort code;		public uint id;
		public ZoneDeleteMessageMsg_76_9()
		{
		}
		public static int getCode()
		{
			return 19465;
		}
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);			id = proto_util.readUInt(msdata);
		}
	}

	///快速进入
	public class ZoneEnterMsg_76_3
	{
		public ushort code;
		public ZoneEnterMsg_76_3()
		{
		}
		public static int getCode()
		{
			return 19459;
		}
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}

}
