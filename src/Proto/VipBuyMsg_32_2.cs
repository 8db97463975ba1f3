/*
 * The body is a single ushort, code, read once.
 */
using System.IO;

namespace Proto
{
 //协议描述：购买特权礼品
 
public class VipBuyMsg_32_2
{
	public ushort code;
	public VipBuyMsg_32_2 ()
	{
	}
	public static int getCode()
	{
		return 8194;
	}	
	public void read(MemoryStream msdata)
	{
	  this.code = proto_util.readUShort(msdata);
	}	
}
}
