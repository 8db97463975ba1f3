/*
 * The body is a single byte, remainTime, so its value lies between 0 and 255.
 */
using System.IO;

namespace Proto
{
 //协议描述：发送邮件返回
 
public class GuildSendMailTimeMsg_31_42
{
	public byte remainTime;
	public GuildSendMailTimeMsg_31_42 ()
	{
	}
	public static int getCode()
	{
		return 7978;
	}	
	public void read(MemoryStream msdata)
	{
	  this.remainTime = proto_util.readUByte(msdata);
	}	
}
}
