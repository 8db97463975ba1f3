/*
 * Decodes the ball event messages from a MemoryStream. Each class's read fills its public fields
 * in declaration order through proto_util or PKeyValue.readLoop. Each static getCode returns 94 ×
 * 256 plus the class name's last number, e.g. 24069 = 24064 + 5.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;


namespace Proto
{
public class BallBestImageMsg_94_2
{
	public byte round ;
	public bool isBest ;
	/// <summary>
	/// Starts empty rather than null. read passes it to PKeyValue.readLoop after round and isBest.
	/// </summary>
	public List<PCustomDataType.PKeyValue> list = new List<PCustomDataType.PKeyValue>() ;
	
	public BallBestImageMsg_94_2() {
	}
	
	public static int getCode(){
		return 24066;
    }
	
	public void read(MemoryStream msdata)
	{
		round = proto_util.readUByte(msdata);
		isBest = proto_util.readBool(msdata);
		PCustomDataType.PKeyValue.readLoop(msdata,list);
	}
}
}

namespace Proto
{
public class BallFireworksEffectMsg_94_5
{
	public ushort x ;
	public ushort y ;
	
	public BallFireworksEffectMsg_94_5() {
	}
	
	public static int getCode(){
		return 24069;
    }
	
	public void read(MemoryStream msdata)
	{
		// x and y are ushort, so each holds 0–65535, and x is read before y.
		x = proto_util.readUShort(msdata);
		y = proto_util.readUShort(msdata);
	}
}
}

namespace Proto
{
public class BallFireworksInfoMsg_94_3
{
	public byte useTimes ;
	public byte totalTimes ;
	
	public BallFireworksInfoMsg_94_3() {
	}
	
	public static int getCode(){
		return 24067;
    }
	
	public void read(MemoryStream msdata)
	{
		// Both counts are taken as read, each 0–255. Any relation between them is left to code
		// that uses the message.
		useTimes = proto_util.readUByte(msdata);
		totalTimes = proto_util.readUByte(msdata);
	}
}
}

namespace Proto
{
public class BallRoundBeginCountdownMsg_94_6
{
	public byte time ;
	
	public BallRoundBeginCountdownMsg_94_6() {
	}
	
	public static int getCode(){
		return 24070;
    }
	
	public void read(MemoryStream msdata)
	{
		// time is a single byte, so it holds 0–255.
		time = proto_util.readUByte(msdata);
	}
}
}

namespace Proto
{
public class BallStateMsg_94_1
{
	public byte state ;
	public byte round ;
	public uint countdown ;
	
	public BallStateMsg_94_1() {
	}
	
	public static int getCode(){
		return 24065;
    }
	
	public void read(MemoryStream msdata)
	{
		// state and round are single bytes read before the uint countdown.
		state = proto_util.readUByte(msdata);
		round = proto_util.readUByte(msdata);
		countdown = proto_util.readUInt(msdata);
	}
}
}

namespace Proto
{
public class BallUseFireworksMsg_94_4
{
	public ushort code ;
	
	public BallUseFireworksMsg_94_4() {
	}
	
	public static int getCode(){
		return 24068;
    }
	
	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
	}
}
}
