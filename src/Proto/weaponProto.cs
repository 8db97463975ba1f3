/*
 * Decodes the weapon messages from a MemoryStream. Each read fills the public fields in
 * declaration order, and most classes start with a ushort code followed by weapon ids and levels.
 * Two classes hand a pre-created PWeapon list to PWeapon.readLoop, and one fills a uint list
 * through proto_util.readLoopUInt. getCode is static and returns 95 × 256 plus the class name's
 * last number, e.g. 24330 = 24320 + 10.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;


namespace Proto
{
public class WeaponActiveMsg_95_2
{
	public ushort code ;
	public List<PCustomDataType.PWeapon> weapon = new List<PCustomDataType.PWeapon>() ;
	
	public WeaponActiveMsg_95_2() {
	}
	
	public static int getCode(){
		return 24322;
    }
	
	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
		// The PWeapon list is read after code. WeaponInfoMsg_95_1 reads the same element type with
		// no leading code.
		PCustomDataType.PWeapon.readLoop(msdata,weapon);
	}
}
}

namespace Proto
{
public class WeaponEatMsg_95_9
{
	public ushort code ;
	public uint weaponId ;
	public uint goodsId ;
	
	public WeaponEatMsg_95_9() {
	}
	
	public static int getCode(){
		return 24329;
    }
	
	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
		weaponId = proto_util.readUInt(msdata);
		goodsId = proto_util.readUInt(msdata);
	}
}
}

namespace Proto
{
public class WeaponForgeMsg_95_3
{
	public ushort code ;
	public byte multi ;
	public uint weaponId ;
	public byte forgeLvl ;
	public uint forgeExp ;
	
	public WeaponForgeMsg_95_3() {
	}
	
	public static int getCode(){
		return 24323;
    }
	
	/// <summary>
	/// The order is code, multi, weaponId, forgeLvl, forgeExp. WeaponOneKeyForgeMsg_95_8 has the
	/// same layout without multi, so the two read methods are not interchangeable.
	/// </summary>
	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
		multi = proto_util.readUByte(msdata);
		weaponId = proto_util.readUInt(msdata);
		forgeLvl = proto_util.readUByte(msdata);
		forgeExp = proto_util.readUInt(msdata);
	}
}
}

namespace Proto
{
public class WeaponInfoMsg_95_1
{
	public List<PCustomDataType.PWeapon> list = new List<PCustomDataType.PWeapon>() ;
	
	public WeaponInfoMsg_95_1() {
	}
	
	public static int getCode(){
		return 24321;
    }
	
	public void read(MemoryStream msdata)
	{
		// The whole message is one PWeapon.readLoop into list, which starts empty rather than
		// null.
		PCustomDataType.PWeapon.readLoop(msdata,list);
	}
}
}

namespace Proto
{
public class WeaponOneKeyForgeMsg_95_8
{
	public ushort code ;
	public uint weaponId ;
	public byte forgeLvl ;
	public uint forgeExp ;
	
	public WeaponOneKeyForgeMsg_95_8() {
	}
	
	public static int getCode(){
		return 24328;
    }
	
	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
		weaponId = proto_util.readUInt(msdata);
		forgeLvl = proto_util.readUByte(msdata);
		forgeExp = proto_util.readUInt(msdata);
	}
}
}

namespace Proto
{
public class WeaponPutonMsg_95_6
{
	public ushort code ;
	public uint putonId ;
	public uint takeoffId ;
	
	public WeaponPutonMsg_95_6() {
	}
	
	public static int getCode(){
		return 24326;
    }
	
	public void read(MemoryStream msdata)
	{
		// putonId and takeoffId are two uint reads after code, in that order.
		code = proto_util.readUShort(msdata);
		putonId = proto_util.readUInt(msdata);
		takeoffId = proto_util.readUInt(msdata);
	}
}
}

namespace Proto
{
public class WeaponRefineMsg_95_5
{
	public ushort code ;
	public uint weaponId ;
	/// <summary>
	/// Declared as byte and read with readUByte rather than readBool, so it holds a number 0–255
	/// rather than a bool.
	/// </summary>
	public byte isSucc ;
	public byte refineLvl ;
	
	public WeaponRefineMsg_95_5() {
	}
	
	public static int getCode(){
		return 24325;
    }
	
	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
		weaponId = proto_util.readUInt(msdata);
		isSucc = proto_util.readUByte(msdata);
		refineLvl = proto_util.readUByte(msdata);
	}
}
}

namespace Proto
{
public class WeaponTakeoffEatMsg_95_10
{
	public ushort code ;
	public uint weaponId ;
	/// <summary>
	/// Created empty with the object. read passes it to readLoopUInt after weaponId rather than
	/// assigning a new list.
	/// </summary>
	public List<uint> eatList = new List<uint>() ;
	
	public WeaponTakeoffEatMsg_95_10() {
	}
	
	public static int getCode(){
		return 24330;
    }
	
	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
		weaponId = proto_util.readUInt(msdata);
		proto_util.readLoopUInt( msdata,eatList);
	}
}
}

namespace Proto
{
public class WeaponTakeoffMsg_95_7
{
	public ushort code ;
	public uint takeoffId ;
	
	public WeaponTakeoffMsg_95_7() {
	}
	
	public static int getCode(){
		return 24327;
    }
	
	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
		takeoffId = proto_util.readUInt(msdata);
	}
}
}

namespace Proto
{
public class WeaponUpgradeMsg_95_4
{
	public ushort code ;
	public uint weaponId ;
	public byte grade ;
	
	public WeaponUpgradeMsg_95_4() {
	}
	
	public static int getCode(){
		return 24324;
    }
	
	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
		weaponId = proto_util.readUInt(msdata);
		// grade is a single byte read after the uint weaponId, so it holds 0–255.
		grade = proto_util.readUByte(msdata);
	}
}
}
