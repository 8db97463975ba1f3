/*
 * The body is a single ushort, kept in code. Nothing follows it on the stream.
 */
using System.IO;

namespace Proto
{
 //协议描述：领取每日奖励
 
public class DailyRewardGetMsg_34_2
{
	public ushort code;
	public DailyRewardGetMsg_34_2 ()
	{
	}
	public static int getCode()
	{
		return 8706;
	}	
	public void read(MemoryStream msdata)
	{
	  this.code = proto_util.readUShort(msdata);
	}	
}
}
