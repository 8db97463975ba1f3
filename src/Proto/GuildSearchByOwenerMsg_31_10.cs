/*
 * A ushort code comes first, then PGuildBase.readLoop reads PGuildBase entries into list, which
 * continue to the end of the body.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
 //协议描述：按会长名字查找返回
 
public class GuildSearchByOwenerMsg_31_10
{
	public ushort code;
	public List<PGuildBase> list = new List<PGuildBase>();
	public GuildSearchByOwenerMsg_31_10 ()
	{
	}
	public static int getCode()
	{
		return 7946;
	}	
	public void read(MemoryStream msdata)
	{
	  this.code = proto_util.readUShort(msdata);
	  PGuildBase.readLoop(msdata, list); 
	}	
}
}
