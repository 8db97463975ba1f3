/*
 * The body holds just a ushort code. Read consumes that and nothing more.
 */
using System.IO;

namespace Proto
{
 //协议描述：返回修改公会宣言
 
public class GuildModifyAnnouncementMsg_31_5
{
	public ushort code;
	public GuildModifyAnnouncementMsg_31_5 ()
	{
	}
	public static int getCode()
	{
		return 7941;
	}	
	public void read(MemoryStream msdata)
	{
	  this.code = proto_util.readUShort(msdata);
	}	
}
}
