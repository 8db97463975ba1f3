/*
 * Decodes the guild slay messages. Each class pairs a static getCode with a read method that fills
 * its public fields from a MemoryStream in declaration order. getCode equals 98 × 256 plus the
 * last number of the class name, e.g. 25095 = 25088 + 7. Several classes end with a list of a
 * PCustomDataType element type, which that type's readLoop fills after the fixed fields. Until
 * read runs, every field keeps its language default, such as 0 or false.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;


namespace Proto
{
public class GuildSlayAttackMsg_98_7
{
	public ushort code ;
	public byte type ;
	public uint hurt ;
	
	public GuildSlayAttackMsg_98_7() {
	}
	
	public static int getCode(){
		return 25095;
    }
	
	/// <summary>
	/// Reads code, then type, then hurt. Swapping any two changes the position every later read
	/// starts from, and hurt would then be built from the wrong bytes.
	/// </summary>
	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
		type = proto_util.readUByte(msdata);
		hurt = proto_util.readUInt(msdata);
	}
}
}

namespace Proto
{
public class GuildSlayBattleInfoMsg_98_6
{
	public ushort attackTimes ;
	public ushort maxAttackTimes ;
	public uint damage ;
	public uint star ;
	public byte strenTimes ;
	public bool isStren ;
	/// <summary>
	/// Created empty with the object. read hands it to PGuildSlayElem.readLoop rather than
	/// replacing it.
	/// </summary>
	public List<PCustomDataType.PGuildSlayElem> map = new List<PCustomDataType.PGuildSlayElem>() ;
	
	public GuildSlayBattleInfoMsg_98_6() {
	}
	
	public static int getCode(){
		return 25094;
    }
	
	/// <summary>
	/// The six fixed fields mix ushort, uint, byte and bool readers. Each reader must match its
	/// field's declared type for map to start at the right position.
	/// </summary>
	public void read(MemoryStream msdata)
	{
		attackTimes = proto_util.readUShort(msdata);
		maxAttackTimes = proto_util.readUShort(msdata);
		damage = proto_util.readUInt(msdata);
		star = proto_util.readUInt(msdata);
		strenTimes = proto_util.readUByte(msdata);
		isStren = proto_util.readBool(msdata);
		// map is read last, after isStren, so readLoop continues from wherever the fixed fields
		// leave the stream.
		PCustomDataType.PGuildSlayElem.readLoop(msdata,map);
	}
}
}

namespace Proto
{
public class GuildSlayBattleResultMsg_98_8
{
	public uint damage ;
	public uint star ;
	/// <summary>
	/// Starts empty, never null, and is passed to PKeyValue.readLoop after damage and star are
	/// read.
	/// </summary>
	public List<PCustomDataType.PKeyValue> reward = new List<PCustomDataType.PKeyValue>() ;
	
	public GuildSlayBattleResultMsg_98_8() {
	}
	
	public static int getCode(){
		return 25096;
    }
	
	public void read(MemoryStream msdata)
	{
		damage = proto_util.readUInt(msdata);
		star = proto_util.readUInt(msdata);
		PCustomDataType.PKeyValue.readLoop(msdata,reward);
	}
}
}

namespace Proto
{
public class GuildSlayBossHpMsg_98_4
{
	public uint hp ;
	public uint hpFull ;
	
	public GuildSlayBossHpMsg_98_4() {
	}
	
	public static int getCode(){
		return 25092;
    }
	
	/// <summary>
	/// hp and hpFull are two separate uint reads; this class derives neither from the other.
	/// </summary>
	public void read(MemoryStream msdata)
	{
		hp = proto_util.readUInt(msdata);
		hpFull = proto_util.readUInt(msdata);
	}
}
}

namespace Proto
{
public class GuildSlayBuyRoundTimesMsg_98_5
{
	public ushort code ;
	
	public GuildSlayBuyRoundTimesMsg_98_5() {
	}
	
	public static int getCode(){
		return 25093;
    }
	
	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
	}
}
}

namespace Proto
{
public class GuildSlayInfoMsg_98_2
{
	public ushort availRoundTimes ;
	public uint countdownTime ;
	public ushort buyRoundTimes ;
	
	public GuildSlayInfoMsg_98_2() {
	}
	
	public static int getCode(){
		return 25090;
    }
	
	/// <summary>
	/// The uint countdownTime sits between two ushort reads, so its reader must stay readUInt for
	/// buyRoundTimes to line up.
	/// </summary>
	public void read(MemoryStream msdata)
	{
		availRoundTimes = proto_util.readUShort(msdata);
		countdownTime = proto_util.readUInt(msdata);
		buyRoundTimes = proto_util.readUShort(msdata);
	}
}
}

namespace Proto
{
public class GuildSlayMyRankInfoMsg_98_3
{
	public ushort rank ;
	public uint damage ;
	public byte badge ;
	public ushort personalRank ;
	public uint personalDamage ;
	
	public GuildSlayMyRankInfoMsg_98_3() {
	}
	
	public static int getCode(){
		return 25091;
    }
	
	/// <summary>
	/// Reads in this order: ushort, uint, byte, ushort, uint. Changing any field's type also means
	/// changing which proto_util reader is called for it.
	/// </summary>
	public void read(MemoryStream msdata)
	{
		rank = proto_util.readUShort(msdata);
		damage = proto_util.readUInt(msdata);
		badge = proto_util.readUByte(msdata);
		personalRank = proto_util.readUShort(msdata);
		personalDamage = proto_util.readUInt(msdata);
	}
}
}

namespace Proto
{
public class GuildSlayPersonalRankMsg_98_12
{
	/// <summary>
	/// page and pageSum are bytes, so each holds 0–255.
	/// </summary>
	public byte page ;
	public byte pageSum ;
	public List<PCustomDataType.PGuildSlayPersonalRank> list = new List<PCustomDataType.PGuildSlayPersonalRank>() ;
	
	public GuildSlayPersonalRankMsg_98_12() {
	}
	
	public static int getCode(){
		return 25100;
    }
	
	public void read(MemoryStream msdata)
	{
		page = proto_util.readUByte(msdata);
		pageSum = proto_util.readUByte(msdata);
		// The PGuildSlayPersonalRank list is read only after the two page bytes.
		PCustomDataType.PGuildSlayPersonalRank.readLoop(msdata,list);
	}
}
}

namespace Proto
{
public class GuildSlayRankMsg_98_9
{
	/// <summary>
	/// Byte page fields, as in GuildSlayPersonalRankMsg_98_12. They differ from the ushort page
	/// fields of GuildTreasureHelpListMsg_97_8.
	/// </summary>
	public byte page ;
	public byte pageSum ;
	public List<PCustomDataType.PGuildSlayRank> list = new List<PCustomDataType.PGuildSlayRank>() ;
	
	public GuildSlayRankMsg_98_9() {
	}
	
	public static int getCode(){
		return 25097;
    }
	
	public void read(MemoryStream msdata)
	{
		page = proto_util.readUByte(msdata);
		pageSum = proto_util.readUByte(msdata);
		PCustomDataType.PGuildSlayRank.readLoop(msdata,list);
	}
}
}

namespace Proto
{
public class GuildSlayStartBattleMsg_98_11
{
	public ushort code ;
	
	public GuildSlayStartBattleMsg_98_11() {
	}
	
	public static int getCode(){
		return 25099;
    }
	
	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
	}
}
}

namespace Proto
{
public class GuildSlayStateMsg_98_1
{
	public byte state ;
	public uint restTime ;
	
	public GuildSlayStateMsg_98_1() {
	}
	
	public static int getCode(){
		return 25089;
    }
	
	public void read(MemoryStream msdata)
	{
		// The state byte is read before the uint restTime.
		state = proto_util.readUByte(msdata);
		restTime = proto_util.readUInt(msdata);
	}
}
}

namespace Proto
{
public class GuildSlayStrenMsg_98_10
{
	public ushort code ;
	
	public GuildSlayStrenMsg_98_10() {
	}
	
	public static int getCode(){
		return 25098;
    }
	
	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
	}
}
}
