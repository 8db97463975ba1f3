/*
 * Reads a ushort code and then a byte vip, which is all the body holds.
 */
using System.IO;

namespace Proto
{
 //协议描述：领取特权奖励
 
public class VipGetRewardMsg_32_2
{
	public ushort code;
	public byte vip;
	public VipGetRewardMsg_32_2 ()
	{
	}
	public static int getCode()
	{
		return 8194;
	}	
	public void read(MemoryStream msdata)
	{
	  this.code = proto_util.readUShort(msdata);
	  this.vip = proto_util.readUByte(msdata);
	}	
}
}
