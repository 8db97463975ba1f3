/*
 * The body is only a sequence of PGuildItem records, which PGuildItem.readLoop collects into list.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
 //协议描述：会领仓库数据
 
public class GuildStorageMsg_31_51
{
	public List<PGuildItem> list = new List<PGuildItem>();
	public GuildStorageMsg_31_51 ()
	{
	}
	public static int getCode()
	{
		return 7987;
	}	
	public void read(MemoryStream msdata)
	{
	  PGuildItem.readLoop(msdata, list); 
	}	
}
}
