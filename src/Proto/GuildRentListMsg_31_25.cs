/*
 * The body is only a sequence of PTrump records, which PTrump.readLoop collects into rentList.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
 //协议描述：战龙出租列表
 
public class GuildRentListMsg_31_25
{
	public List<PTrump> rentList = new List<PTrump>();
	public GuildRentListMsg_31_25 ()
	{
	}
	public static int getCode()
	{
		return 7961;
	}	
	public void read(MemoryStream msdata)
	{
	  PTrump.readLoop(msdata, rentList); 
	}	
}
}
