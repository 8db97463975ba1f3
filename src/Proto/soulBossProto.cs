/*
 * Decodes three soul boss messages. Each has a static getCode equal to 99 × 256 plus the class
 * name's last number, e.g. 25345 = 25344 + 1, and a read that fills its fields from a MemoryStream
 * in order.
 */
using UnityEngine;
using System.IO;


namespace Proto
{
public class SoulBossFightMsg_99_2
{
	public ushort code ;
	
	public SoulBossFightMsg_99_2() {
	}
	
	public static int getCode(){
		return 25346;
    }
	
	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
	}
}
}

namespace Proto
{
public class SoulBossHelpMsg_99_3
{
	public ushort code ;
	
	public SoulBossHelpMsg_99_3() {
	}
	
	public static int getCode(){
		return 25347;
    }
	
	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
	}
}
}

namespace Proto
{
public class SoulBossInfoMsg_99_1
{
	public ushort code ;
	public uint bossId ;
	public uint hp ;
	public uint hpFull ;
	
	public SoulBossInfoMsg_99_1() {
	}
	
	public static int getCode(){
		return 25345;
    }
	
	public void read(MemoryStream msdata)
	{
		// code comes first, then bossId, hp and hpFull as three uint reads.
		code = proto_util.readUShort(msdata);
		bossId = proto_util.readUInt(msdata);
		hp = proto_util.readUInt(msdata);
		hpFull = proto_util.readUInt(msdata);
	}
}
}
