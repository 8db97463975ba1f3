/*
 * Decodes the fishing messages, each from a MemoryStream. In each class, read assigns the public
 * fields one after another through proto_util calls, and the static getCode returns a fixed
 * number. That number is 96 × 256 plus the last number in the class name, e.g. 24578 = 24576 + 2.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;


namespace Proto
{
public class FishingBaitBuyMsg_96_2
{
	public ushort code ;
	public uint baitNum ;
	
	public FishingBaitBuyMsg_96_2() {
	}
	
	public static int getCode(){
		return 24578;
    }
	
	/// <summary>
	/// Fields are read in declaration order from the stream's current position. Moving one read
	/// shifts where every later field starts.
	/// </summary>
	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
		baitNum = proto_util.readUInt(msdata);
	}
}
}

namespace Proto
{
public class FishingBaitMsg_96_1
{
	public uint baitNum ;
	public byte fishingCount ;
	public byte refreshCount ;
	
	public FishingBaitMsg_96_1() {
	}
	
	public static int getCode(){
		return 24577;
    }
	
	public void read(MemoryStream msdata)
	{
		baitNum = proto_util.readUInt(msdata);
		fishingCount = proto_util.readUByte(msdata);
		refreshCount = proto_util.readUByte(msdata);
	}
}
}

namespace Proto
{
public class FishingFishingRefreshMsg_96_3
{
	public ushort code ;
	public byte fishingCount ;
	public byte refreshCount ;
	
	public FishingFishingRefreshMsg_96_3() {
	}
	
	public static int getCode(){
		return 24579;
    }
	
	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
		fishingCount = proto_util.readUByte(msdata);
		refreshCount = proto_util.readUByte(msdata);
	}
}
}

namespace Proto
{
public class FishingStartMsg_96_4
{
	public ushort code ;
	
	public FishingStartMsg_96_4() {
	}
	
	public static int getCode(){
		return 24580;
    }
	
	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
	}
}
}

namespace Proto
{
public class FishingStopMsg_96_5
{
	public ushort code ;
	public uint baitNum ;
	public ushort fishId ;
	/// <summary>
	/// Starts as an empty list, not null. read passes this same list to readLoop instead of
	/// assigning a new one.
	/// </summary>
	public List<PCustomDataType.PKeyValue> reward = new List<PCustomDataType.PKeyValue>() ;
	
	public FishingStopMsg_96_5() {
	}
	
	public static int getCode(){
		return 24581;
    }
	
	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
		baitNum = proto_util.readUInt(msdata);
		fishId = proto_util.readUShort(msdata);
		// Runs only after code, baitNum and fishId, so the reward entries are taken from where
		// those three reads leave the stream.
		PCustomDataType.PKeyValue.readLoop(msdata,reward);
	}
}
}
