/*
 * Reads a ushort code and then a uint guildId. The body holds nothing else.
 */
using System.IO;

namespace Proto
{
 //协议描述：返回退出公会
 
public class GuildQuitMsg_31_4
{
	public ushort code;
	public uint guildId;
	public GuildQuitMsg_31_4 ()
	{
	}
	public static int getCode()
	{
		return 7940;
	}	
	public void read(MemoryStream msdata)
	{
	  this.code = proto_util.readUShort(msdata);
	  this.guildId = proto_util.readUInt(msdata);
	}	
}
}
