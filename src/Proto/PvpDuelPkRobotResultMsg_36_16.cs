/*
 * Empty-bodied message: read takes no bytes and sets no fields.
 */
using System.IO;

namespace Proto
{
 //协议描述：对抗机器人结束
 
public class PvpDuelPkRobotResultMsg_36_16
{
	public PvpDuelPkRobotResultMsg_36_16 ()
	{
	}
	public static int getCode()
	{
		return 9232;
	}	
	public void read(MemoryStream msdata)
	{
	}	
}
}
