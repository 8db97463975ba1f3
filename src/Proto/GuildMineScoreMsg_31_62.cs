/*
 * The body is one uint, placed in score. Read takes nothing else.
 */
using System.IO;

namespace Proto
{
 //协议描述：守卫随从
 
public class GuildMineScoreMsg_31_62
{
	public uint score;
	public GuildMineScoreMsg_31_62 ()
	{
	}
	public static int getCode()
	{
		return 7998;
	}	
	public void read(MemoryStream msdata)
	{
	  this.score = proto_util.readUInt(msdata);
	}	
}
}
