/*
 * Decodes a body that is just a list of PKeyValue pairs, which PKeyValue.readLoop stores in
 * reward.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
 //协议描述：会领资源奖励
 
public class GuildMineRewardMsg_31_63
{
	public List<PKeyValue> reward = new List<PKeyValue>();
	public GuildMineRewardMsg_31_63 ()
	{
	}
	public static int getCode()
	{
		return 7999;
	}	
	public void read(MemoryStream msdata)
	{
	  PKeyValue.readLoop(msdata, reward); 
	}	
}
}
