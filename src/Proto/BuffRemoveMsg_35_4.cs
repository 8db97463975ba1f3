/*
 * Empty message: read leaves the stream as it found it.
 */
using System.IO;

namespace Proto
{
 //协议描述：角色/怪物删除buff
 
public class BuffRemoveMsg_35_4
{
	public BuffRemoveMsg_35_4 ()
	{
	}
	public static int getCode()
	{
		return 8964;
	}	
	public void read(MemoryStream msdata)
	{
	}	
}
}
