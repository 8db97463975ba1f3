/*
 * Carries only a ushort code. Read consumes nothing further.
 */
using System.IO;

namespace Proto
{
 //协议描述：领取特权奖励返回
 
public class VipGetRewardMsg_32_3
{
	public ushort code;
	public VipGetRewardMsg_32_3 ()
	{
	}
	public static int getCode()
	{
		return 8195;
	}	
	public void read(MemoryStream msdata)
	{
	  this.code = proto_util.readUShort(msdata);
	}	
}
}
