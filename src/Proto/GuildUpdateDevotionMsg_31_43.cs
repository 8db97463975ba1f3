/*
 * Carries a single uint, devotion, which is all that read takes from the stream.
 */
using System.IO;

namespace Proto
{
 //协议描述：更新祈福贡献
 
public class GuildUpdateDevotionMsg_31_43
{
	public uint devotion;
	public GuildUpdateDevotionMsg_31_43 ()
	{
	}
	public static int getCode()
	{
		return 7979;
	}	
	public void read(MemoryStream msdata)
	{
	  this.devotion = proto_util.readUInt(msdata);
	}	
}
}
