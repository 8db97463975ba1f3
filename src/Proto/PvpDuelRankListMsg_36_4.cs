/*
 * The body is just a list of PPvpDuelRank records, which PPvpDuelRank.readLoop collects into list.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
 //协议描述：返回武斗赛排行榜
 
public class PvpDuelRankListMsg_36_4
{
	public List<PPvpDuelRank> list = new List<PPvpDuelRank>();
	public PvpDuelRankListMsg_36_4 ()
	{
	}
	public static int getCode()
	{
		return 9220;
	}	
	public void read(MemoryStream msdata)
	{
	  PPvpDuelRank.readLoop(msdata, list); 
	}	
}
}
