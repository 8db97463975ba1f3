/*
 * Decodes a body made entirely of PBetExchangeItem records, which the type's own readLoop collects
 * into list.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
 //协议描述：抽奖对换
 
public class ChoujiangShopMsg_33_7
{
	public List<PBetExchangeItem> list = new List<PBetExchangeItem>();
	public ChoujiangShopMsg_33_7 ()
	{
	}
	public static int getCode()
	{
		return 8455;
	}	
	public void read(MemoryStream msdata)
	{
	  PBetExchangeItem.readLoop(msdata, list); 
	}	
}
}
