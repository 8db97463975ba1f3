/*
 * Decodes a body that is only a sequence of PDailyRewardInfo records, which
 * PDailyRewardInfo.readLoop gathers into list.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
 //协议描述：返回每日奖励信息
 
public class DailyRewardInfoMsg_34_1
{
	public List<PDailyRewardInfo> list = new List<PDailyRewardInfo>();
	public DailyRewardInfoMsg_34_1 ()
	{
	}
	public static int getCode()
	{
		return 8705;
	}	
	public void read(MemoryStream msdata)
	{
	  PDailyRewardInfo.readLoop(msdata, list); 
	}	
}
}
