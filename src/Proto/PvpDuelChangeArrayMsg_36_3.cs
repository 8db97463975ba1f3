/*
 * Message with no fields. Its read is empty and leaves the stream alone.
 */
using System.IO;

namespace Proto
{
 //协议描述：调整武斗赛布阵
 
public class PvpDuelChangeArrayMsg_36_3
{
	public PvpDuelChangeArrayMsg_36_3 ()
	{
	}
	public static int getCode()
	{
		return 9219;
	}	
	public void read(MemoryStream msdata)
	{
	}	
}
}
