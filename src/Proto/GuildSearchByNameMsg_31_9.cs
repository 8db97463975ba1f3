/*
 * Decodes a ushort code and then a list of PGuildBase records. List reading starts immediately
 * after the code.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
 //协议描述：按名字查找返回
 
public class GuildSearchByNameMsg_31_9
{
	public ushort code;
	public List<PGuildBase> list = new List<PGuildBase>();
	public GuildSearchByNameMsg_31_9 ()
	{
	}
	public static int getCode()
	{
		return 7945;
	}	
	public void read(MemoryStream msdata)
	{
	  this.code = proto_util.readUShort(msdata);
	  PGuildBase.readLoop(msdata, list); 
	}	
}
}
