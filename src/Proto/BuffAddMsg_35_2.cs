/*
 * Empty-bodied message: read consumes no bytes, leaving the stream position unchanged.
 */
using System.IO;

namespace Proto
{
 //协议描述：角色/怪物增加buff
 
public class BuffAddMsg_35_2
{
	public BuffAddMsg_35_2 ()
	{
	}
	public static int getCode()
	{
		return 8962;
	}	
	public void read(MemoryStream msdata)
	{
	}	
}
}
