/*
 * Bodiless message. Its read method takes no bytes from the incoming stream.
 */
using System.IO;

namespace Proto
{
 //协议描述：角色buff消耗hp mp
 
public class BuffHpMpDiffMsg_35_7
{
	public BuffHpMpDiffMsg_35_7 ()
	{
	}
	public static int getCode()
	{
		return 8967;
	}	
	public void read(MemoryStream msdata)
	{
	}	
}
}
