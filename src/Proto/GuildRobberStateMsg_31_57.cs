/*
 * The body is a single byte, stored in state. Read takes nothing else.
 */
using System.IO;

namespace Proto
{
 //协议描述：强盗状态
 
public class GuildRobberStateMsg_31_57
{
	public byte state;
	public GuildRobberStateMsg_31_57 ()
	{
	}
	public static int getCode()
	{
		return 7993;
	}	
	public void read(MemoryStream msdata)
	{
	  this.state = proto_util.readUByte(msdata);
	}	
}
}
