/*
 * Decodes SilkRoads messages with ids 73*256+1 = 18689 through 18694. Most replies are a ushort
 * code alone. The help reply adds ids, a name string and goods values, the info reply puts a flag
 * byte before a PSilkRoads record, and the reward reply appends a PKeyValue list after its code.
 */
using System.IO;

namespace Proto
{

	/// <summary>
	/// auto gen file, Do not modefy manual!
	/// </summary>



	///丝绸之路求助
	public class SilkRoadsForHelpMsg_73_4
	{
		/// <summary>
		/// The six fields are read in the order code, helpId, roleId, roleName, goodsId, num.
		/// roleName starts as string.Empty and is replaced by readString, and goodsId and num begin
		/// wherever readString stops.
		/// </summary>
		public ushort code;		public ulong helpId;		public ulong roleId;		public string roleName = string.Empty;		public uint goodsId;		public uint num;
		public SilkRoadsForHelpMsg_73_4()
		{
		}
		public static int getCode()
		{
			return 18692;
		}
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);			helpId = proto_util.readULong(msdata);			roleId = proto_util.readULong(msdata);			roleName = proto_util.readString(msdata);			goodsId = proto_util.readUInt(msdata);			num = proto_util.readUInt(msdata);
		}
	}

	///可选择的队伍
	public class SilkRoadsHelpCountMsg_73_6
	{
		public byte count;
		public SilkRoadsHelpCountMsg_73_6()
		{
		}
		public static int getCode()
		{
			return 18694;
		}
		public void read(MemoryStream msdata)
		{
			// count is a single byte, so it ranges from 0 to 255.
			count = proto_util.readUByte(msdata);
		}
	}

	///丝绸之路信息
	public class SilkRoadsInfoMsg_73_1
	{
		public byte flag;		public PCustomDataType.PSilkRoads info = new PCustomDataType.PSilkRoads();
		public SilkRoadsInfoMsg_73_1()
		{
		}
		public static int getCode()
		{
			return 18689;
		}
		public void read(MemoryStream msdata)
		{
			// The flag byte comes first, then info reads its own fields in place.
			flag = proto_util.readUByte(msdata);			info.read(msdata);
		}
	}

	///丝绸之路领取奖励
	public class SilkRoadsPackMsg_73_2
	{
		public ushort code;
		public System.Collections.Generic.List<PCustomDataType.PKeyValue> reward = new System.Collections.Generic.List<PCustomDataType.PKeyValue>();
		public SilkRoadsPackMsg_73_2()
		{
		}
		public static int getCode()
		{
			return 18690;
		}
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			// reward is read after code, using the PKeyValue element type.
			PCustomDataType.PKeyValue.readLoop(msdata, reward);
		}
	}

	///丝绸之路开始
	public class SilkRoadsStartMsg_73_3
	{
		public ushort code;
		public SilkRoadsStartMsg_73_3()
		{
		}
		public static int getCode()
		{
			return 18691;
		}
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}

	///丝绸之路以物易物
	public class SilkRoadsStartPackMsg_73_5
	{
		public ushort code;
		public SilkRoadsStartPackMsg_73_5()
		{
		}
		public static int getCode()
		{
			return 18693;
		}
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}

}
