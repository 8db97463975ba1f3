/*
 * Decodes the guild treasure messages. Each class has a static getCode and a read method that
 * consumes its fields from a MemoryStream in declaration order. getCode equals 97 × 256 plus the
 * class name's last number, e.g. 24846 = 24832 + 14. Classes carrying a list pass their
 * pre-created list to the element type's readLoop after any fixed fields. Many classes hold only
 * code and read a single ushort.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;


namespace Proto
{
public class GuildTreasureBuyShovelMsg_97_3
{
	public ushort code ;
	
	public GuildTreasureBuyShovelMsg_97_3() {
	}
	
	public static int getCode(){
		return 24835;
    }
	
	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
	}
}
}

namespace Proto
{
public class GuildTreasureDigMsg_97_6
{
	public ushort code ;
	public uint id ;
	public byte treaId ;
	public byte type ;
	public byte star ;
	
	public GuildTreasureDigMsg_97_6() {
	}
	
	public static int getCode(){
		return 24838;
    }
	
	/// <summary>
	/// Reads five fields. The uint id sits between code and the three byte fields, so readUInt must
	/// stay here for treaId, type and star to line up.
	/// </summary>
	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
		id = proto_util.readUInt(msdata);
		treaId = proto_util.readUByte(msdata);
		type = proto_util.readUByte(msdata);
		star = proto_util.readUByte(msdata);
	}
}
}

namespace Proto
{
public class GuildTreasureDiggingDeleteMsg_97_14
{
	/// <summary>
	/// Declared as uint, the same as uniqueId in GuildTreasureGetRewardMsg_97_11 and
	/// GuildTreasureNotifyGetRewardMsg_97_12.
	/// </summary>
	public uint uniqueId ;
	
	public GuildTreasureDiggingDeleteMsg_97_14() {
	}
	
	public static int getCode(){
		return 24846;
    }
	
	public void read(MemoryStream msdata)
	{
		uniqueId = proto_util.readUInt(msdata);
	}
}
}

namespace Proto
{
public class GuildTreasureDiggingListMsg_97_7
{
	public List<PCustomDataType.PDigTreasure> list = new List<PCustomDataType.PDigTreasure>() ;
	
	public GuildTreasureDiggingListMsg_97_7() {
	}
	
	public static int getCode(){
		return 24839;
    }
	
	public void read(MemoryStream msdata)
	{
		// The whole message is one readLoop call, starting at the stream's current position.
		PCustomDataType.PDigTreasure.readLoop(msdata,list);
	}
}
}

namespace Proto
{
public class GuildTreasureDiggingUpdateMsg_97_13
{
	public byte type ;
	public List<PCustomDataType.PDigTreasure> list = new List<PCustomDataType.PDigTreasure>() ;
	
	public GuildTreasureDiggingUpdateMsg_97_13() {
	}
	
	public static int getCode(){
		return 24845;
    }
	
	public void read(MemoryStream msdata)
	{
		// type is read first, then a list of the same PDigTreasure element type that
		// GuildTreasureDiggingListMsg_97_7 reads.
		type = proto_util.readUByte(msdata);
		PCustomDataType.PDigTreasure.readLoop(msdata,list);
	}
}
}

namespace Proto
{
public class GuildTreasureFreeTimesMsg_97_4
{
	/// <summary>
	/// A single byte, so remain holds 0–255.
	/// </summary>
	public byte remain ;
	
	public GuildTreasureFreeTimesMsg_97_4() {
	}
	
	public static int getCode(){
		return 24836;
    }
	
	public void read(MemoryStream msdata)
	{
		remain = proto_util.readUByte(msdata);
	}
}
}

namespace Proto
{
public class GuildTreasureGetRewardMsg_97_11
{
	public ushort code ;
	public uint uniqueId ;
	
	public GuildTreasureGetRewardMsg_97_11() {
	}
	
	public static int getCode(){
		return 24843;
    }
	
	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
		uniqueId = proto_util.readUInt(msdata);
	}
}
}

namespace Proto
{
public class GuildTreasureGiveHelpMsg_97_9
{
	public ushort code ;
	
	public GuildTreasureGiveHelpMsg_97_9() {
	}
	
	public static int getCode(){
		return 24841;
    }
	
	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
	}
}
}

namespace Proto
{
public class GuildTreasureHelpListMsg_97_8
{
	public ushort code ;
	/// <summary>
	/// page and maxPage are ushort here, unlike the byte page fields of the guild slay rank
	/// messages.
	/// </summary>
	public ushort page ;
	public ushort maxPage ;
	public List<PCustomDataType.PHelpTreasure> list = new List<PCustomDataType.PHelpTreasure>() ;
	
	public GuildTreasureHelpListMsg_97_8() {
	}
	
	public static int getCode(){
		return 24840;
    }
	
	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
		page = proto_util.readUShort(msdata);
		maxPage = proto_util.readUShort(msdata);
		// The PHelpTreasure list starts only after the three ushort reads of code, page and
		// maxPage.
		PCustomDataType.PHelpTreasure.readLoop(msdata,list);
	}
}
}

namespace Proto
{
public class GuildTreasureInfoMsg_97_1
{
	public List<PCustomDataType.PTreasure> list = new List<PCustomDataType.PTreasure>() ;
	
	public GuildTreasureInfoMsg_97_1() {
	}
	
	public static int getCode(){
		return 24833;
    }
	
	public void read(MemoryStream msdata)
	{
		// The message is only the PTreasure list, read through its element type's readLoop.
		PCustomDataType.PTreasure.readLoop(msdata,list);
	}
}
}

namespace Proto
{
public class GuildTreasureNotifyGetRewardMsg_97_12
{
	public uint uniqueId ;
	public byte type ;
	
	public GuildTreasureNotifyGetRewardMsg_97_12() {
	}
	
	public static int getCode(){
		return 24844;
    }
	
	public void read(MemoryStream msdata)
	{
		uniqueId = proto_util.readUInt(msdata);
		// uniqueId is read before the type byte.
		type = proto_util.readUByte(msdata);
	}
}
}

namespace Proto
{
public class GuildTreasureNotifyNotRecvHelpMsg_97_15
{
	public byte treaId ;
	public byte type ;
	public byte star ;
	
	public GuildTreasureNotifyNotRecvHelpMsg_97_15() {
	}
	
	public static int getCode(){
		return 24847;
    }
	
	public void read(MemoryStream msdata)
	{
		// Reads treaId, type and star in the same order and byte widths as the last three reads of
		// GuildTreasureDigMsg_97_6.
		treaId = proto_util.readUByte(msdata);
		type = proto_util.readUByte(msdata);
		star = proto_util.readUByte(msdata);
	}
}
}

namespace Proto
{
public class GuildTreasureRefreshStarMsg_97_5
{
	public ushort code ;
	
	public GuildTreasureRefreshStarMsg_97_5() {
	}
	
	public static int getCode(){
		return 24837;
    }
	
	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
	}
}
}

namespace Proto
{
public class GuildTreasureRumorDigMsg_97_16
{
	public ushort code ;
	
	public GuildTreasureRumorDigMsg_97_16() {
	}
	
	public static int getCode(){
		return 24848;
    }
	
	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
	}
}
}

namespace Proto
{
public class GuildTreasureShovelInfoMsg_97_2
{
	public byte remain ;
	
	public GuildTreasureShovelInfoMsg_97_2() {
	}
	
	public static int getCode(){
		return 24834;
    }
	
	public void read(MemoryStream msdata)
	{
		// Like GuildTreasureFreeTimesMsg_97_4, reads a single byte, so remain holds 0–255.
		remain = proto_util.readUByte(msdata);
	}
}
}

namespace Proto
{
public class GuildTreasureSpeedupMsg_97_10
{
	public ushort code ;
	
	public GuildTreasureSpeedupMsg_97_10() {
	}
	
	public static int getCode(){
		return 24842;
    }
	
	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
	}
}
}
