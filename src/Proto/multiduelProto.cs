/*
 * Decodes the multi duel messages. In each class, read pulls every public field from a
 * MemoryStream in declaration order, using proto_util or an element type's readLoop. The static
 * getCode gives 93 × 256 plus the class name's last number, e.g. 23818 = 23808 + 10.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;


namespace Proto
{
public class MultiDuelMatchMsg_93_4
{
	public ushort code ;
	public byte type ;
	
	public MultiDuelMatchMsg_93_4() {
	}
	
	public static int getCode(){
		return 23812;
    }
	
	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
		type = proto_util.readUByte(msdata);
	}
}
}

namespace Proto
{
public class MultiDuelMatchResultMsg_93_6
{
	/// <summary>
	/// left and right both start empty and are filled by the same PMdMatchPlayer.readLoop.
	/// </summary>
	public List<PCustomDataType.PMdMatchPlayer> left = new List<PCustomDataType.PMdMatchPlayer>() ;
	public List<PCustomDataType.PMdMatchPlayer> right = new List<PCustomDataType.PMdMatchPlayer>() ;
	
	public MultiDuelMatchResultMsg_93_6() {
	}
	
	public static int getCode(){
		return 23814;
    }
	
	public void read(MemoryStream msdata)
	{
		// left is read fully before right starts, so the two lists come back to back from one
		// stream. Swapping the two calls would put each side's entries into the other list.
		PCustomDataType.PMdMatchPlayer.readLoop(msdata,left);
		PCustomDataType.PMdMatchPlayer.readLoop(msdata,right);
	}
}
}

namespace Proto
{
public class MultiDuelRankInfoMsg_93_10
{
	public ushort myRank ;
	public ushort kill ;
	public List<PCustomDataType.PMultiDuelRank> list = new List<PCustomDataType.PMultiDuelRank>() ;
	
	public MultiDuelRankInfoMsg_93_10() {
	}
	
	public static int getCode(){
		return 23818;
    }
	
	public void read(MemoryStream msdata)
	{
		myRank = proto_util.readUShort(msdata);
		kill = proto_util.readUShort(msdata);
		// The rank list is read only after the myRank and kill ushorts.
		PCustomDataType.PMultiDuelRank.readLoop(msdata,list);
	}
}
}

namespace Proto
{
public class MultiDuelStartFightMsg_93_7
{
	public uint time ;
	
	public MultiDuelStartFightMsg_93_7() {
	}
	
	public static int getCode(){
		return 23815;
    }
	
	public void read(MemoryStream msdata)
	{
		// time is declared uint and read with readUInt.
		time = proto_util.readUInt(msdata);
	}
}
}

namespace Proto
{
public class MultiDuelStatResultMsg_93_9
{
	public ushort totalTimes ;
	public ushort winTimes ;
	public ushort killTimes ;
	public ushort dieTimes ;
	public uint reward ;
	
	public MultiDuelStatResultMsg_93_9() {
	}
	
	public static int getCode(){
		return 23817;
    }
	
	public void read(MemoryStream msdata)
	{
		// Four ushort counters come before the uint reward. winTimes, killTimes and dieTimes are
		// each read on their own, so no sum or bound against totalTimes is applied here.
		totalTimes = proto_util.readUShort(msdata);
		winTimes = proto_util.readUShort(msdata);
		killTimes = proto_util.readUShort(msdata);
		dieTimes = proto_util.readUShort(msdata);
		reward = proto_util.readUInt(msdata);
	}
}
}

namespace Proto
{
public class MultiDuelStateMsg_93_3
{
	public byte state ;
	public uint countdown ;
	
	public MultiDuelStateMsg_93_3() {
	}
	
	public static int getCode(){
		return 23811;
    }
	
	public void read(MemoryStream msdata)
	{
		state = proto_util.readUByte(msdata);
		// countdown is a uint read after the state byte.
		countdown = proto_util.readUInt(msdata);
	}
}
}
