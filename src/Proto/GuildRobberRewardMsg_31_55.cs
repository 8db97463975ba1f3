/*
 * Decodes two PKeyValue lists back to back: list first and extraReward second.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
 //协议描述：强盗奖励
 
public class GuildRobberRewardMsg_31_55
{
	public List<PKeyValue> list = new List<PKeyValue>();
	public List<PKeyValue> extraReward = new List<PKeyValue>();
	public GuildRobberRewardMsg_31_55 ()
	{
	}
	public static int getCode()
	{
		return 7991;
	}	
	public void read(MemoryStream msdata)
	{
	  PKeyValue.readLoop(msdata, list); 
	  // This must run after the first loop, because extraReward starts where list ended.
	  PKeyValue.readLoop(msdata, extraReward); 
	}	
}
}
