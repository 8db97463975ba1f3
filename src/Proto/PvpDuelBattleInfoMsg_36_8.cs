/*
 * The body is only a list of PBattleRole records, which PBattleRole.readLoop reads into role with
 * nothing before it.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
 //协议描述：武斗赛战斗
 
public class PvpDuelBattleInfoMsg_36_8
{
	public List<PBattleRole> role = new List<PBattleRole>();
	public PvpDuelBattleInfoMsg_36_8 ()
	{
	}
	public static int getCode()
	{
		return 9224;
	}	
	public void read(MemoryStream msdata)
	{
	  PBattleRole.readLoop(msdata, role); 
	}	
}
}
