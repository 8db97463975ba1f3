/*
 * Reads the bytes page and pageSum, a ushort myRank, then PCrossPvpDuelRank entries into list.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
 //协议描述：返回跨服武斗赛排行榜
 
public class PvpDuelCrossRankMsg_36_13
{
	public byte page;
	public byte pageSum;
	public ushort myRank;
	public List<PCrossPvpDuelRank> list = new List<PCrossPvpDuelRank>();
	public PvpDuelCrossRankMsg_36_13 ()
	{
	}
	public static int getCode()
	{
		return 9229;
	}	
	public void read(MemoryStream msdata)
	{
	  this.page = proto_util.readUByte(msdata);
	  this.pageSum = proto_util.readUByte(msdata);
	  // myRank is a ushort, so it can go past the 255 limit that page and pageSum have.
	  this.myRank = proto_util.readUShort(msdata);
	  PCrossPvpDuelRank.readLoop(msdata, list); 
	}	
}
}
