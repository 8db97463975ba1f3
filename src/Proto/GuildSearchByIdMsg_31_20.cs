/*
 * Reads a uint code and then one PGuildBase record into guildInfo, reusing the instance created
 * with the message.
 */
using System.IO;
using PCustomDataType;

namespace Proto
{
 //协议描述：按公会id查找返回
 
public class GuildSearchByIdMsg_31_20
{
	public uint code;
	public PGuildBase guildInfo = new PGuildBase();
	public GuildSearchByIdMsg_31_20 ()
	{
	}
	public static int getCode()
	{
		return 7956;
	}	
	public void read(MemoryStream msdata)
	{
	  this.code = proto_util.readUInt(msdata);
	  guildInfo.read(msdata);
	}	
}
}
