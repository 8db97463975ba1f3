/*
 * Bodiless message: read is empty and consumes no bytes.
 */
using System.IO;

namespace Proto
{
 //协议描述：返回修改公会设置
 
public class GuildSettingMsg_31_17
{
	public GuildSettingMsg_31_17 ()
	{
	}
	public static int getCode()
	{
		return 7953;
	}	
	public void read(MemoryStream msdata)
	{
	}	
}
}
