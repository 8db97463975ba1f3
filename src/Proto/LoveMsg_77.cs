/*
 * Decodes two replies: one with a uint code and a byte id (77*256+13 = 19725) and one with a byte
 * list filled by proto_util.readLoopUByte (19724).
 */
using System.IO;

namespace Proto
{

	/// <summary>
	/// auto gen file, Do not modefy manual!
	/// </summary>

	///获取父母sc
	public class LoveGetLoveIntimateMsg_77_13
	{
		/// <summary>
		/// Here code is a uint rather than the ushort used elsewhere, so it is read with readUInt.
		/// </summary>
		public uint code;		public byte id;
		public LoveGetLoveIntimateMsg_77_13()
		{
		}
		public static int getCode()
		{
			return 19725;
		}
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUInt(msdata);			id = proto_util.readUByte(msdata);
		}
	}

	///亲情亲密度飘分数
	public class LoveLoveIntimateMsg_77_12
	{
		public System.Collections.Generic.List<byte> list = new System.Collections.Generic.List<byte>();
		public LoveLoveIntimateMsg_77_12()
		{
		}
		public static int getCode()
		{
			return 19724;
		}
		public void read(MemoryStream msdata)
		{
			proto_util.readLoopUByte(msdata, list);
		}
	}

}
