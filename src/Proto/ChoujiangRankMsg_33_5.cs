/*
 * Decodes three uints (sec, diam, wing), a string oldFirst, and then a list of PDrawRank entries
 * into rankList.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
 //协议描述：抽奖榜
 
public class ChoujiangRankMsg_33_5
{
	public uint sec;
	public uint diam;
	public uint wing;
	public string oldFirst = string.Empty;
	public List<PDrawRank> rankList = new List<PDrawRank>();
	public ChoujiangRankMsg_33_5 ()
	{
	}
	public static int getCode()
	{
		return 8453;
	}	
	public void read(MemoryStream msdata)
	{
	  this.sec = proto_util.readUInt(msdata);
	  this.diam = proto_util.readUInt(msdata);
	  this.wing = proto_util.readUInt(msdata);
	   // The string sits before the list, so where readString stops decides where the list begins.
	   this.oldFirst = proto_util.readString(msdata);
	  PDrawRank.readLoop(msdata, rankList); 
	}	
}
}
