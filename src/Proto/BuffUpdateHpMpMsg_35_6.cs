/*
 * Message without fields. Its read is empty, so no bytes are consumed.
 */
using System.IO;

namespace Proto
{
 //协议描述：角色buff触发更新hp mp
 
public class BuffUpdateHpMpMsg_35_6
{
	public BuffUpdateHpMpMsg_35_6 ()
	{
	}
	public static int getCode()
	{
		return 8966;
	}	
	public void read(MemoryStream msdata)
	{
	}	
}
}
