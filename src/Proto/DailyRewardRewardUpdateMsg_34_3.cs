/*
 * Decodes one PDailyRewardInfo record by handing the stream to the read method of info, the
 * instance created with the message.
 */
using System.IO;
using PCustomDataType;

namespace Proto
{
 //协议描述：更新每日奖励
 
public class DailyRewardRewardUpdateMsg_34_3
{
	public PDailyRewardInfo info = new PDailyRewardInfo();
	public DailyRewardRewardUpdateMsg_34_3 ()
	{
	}
	public static int getCode()
	{
		return 8707;
	}	
	public void read(MemoryStream msdata)
	{
	  info.read(msdata);
	}	
}
}
