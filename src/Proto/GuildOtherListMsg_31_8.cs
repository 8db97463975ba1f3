/*
 * Reads three ushorts, code, page and sum, and then PGuildBase entries into list.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
 //协议描述：返回推荐公会列表
 
public class GuildOtherListMsg_31_8
{
	public ushort code;
	public ushort page;
	public ushort sum;
	public List<PGuildBase> list = new List<PGuildBase>();
	public GuildOtherListMsg_31_8 ()
	{
	}
	public static int getCode()
	{
		return 7944;
	}	
	public void read(MemoryStream msdata)
	{
	  this.code = proto_util.readUShort(msdata);
	  // Here page and sum are ushorts, so values above 255 fit.
	  this.page = proto_util.readUShort(msdata);
	  this.sum = proto_util.readUShort(msdata);
	  PGuildBase.readLoop(msdata, list); 
	}	
}
}
