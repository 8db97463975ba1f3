/*
 * Reads a ushort code followed by a single-byte remainTime, so remainTime holds at most 255.
 */
using System.IO;

namespace Proto
{
 //协议描述：全会邮件CD
 
public class GuildMailMsg_31_41
{
	public ushort code;
	public byte remainTime;
	public GuildMailMsg_31_41 ()
	{
	}
	public static int getCode()
	{
		return 7977;
	}	
	public void read(MemoryStream msdata)
	{
	  this.code = proto_util.readUShort(msdata);
	  this.remainTime = proto_util.readUByte(msdata);
	}	
}
}
