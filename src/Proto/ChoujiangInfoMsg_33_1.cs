/*
 * Decodes three fixed fields: goldFreeTimes as a ushort, then goldFreeCd and diamFreeCd as uints,
 * read strictly in that order.
 */
using System.IO;

namespace Proto
{
 //协议描述：抽奖信息
 
public class ChoujiangInfoMsg_33_1
{
	public ushort goldFreeTimes;
	public uint goldFreeCd;
	public uint diamFreeCd;
	public ChoujiangInfoMsg_33_1 ()
	{
	}
	public static int getCode()
	{
		return 8449;
	}	
	public void read(MemoryStream msdata)
	{
	  this.goldFreeTimes = proto_util.readUShort(msdata);
	  this.goldFreeCd = proto_util.readUInt(msdata);
	  this.diamFreeCd = proto_util.readUInt(msdata);
	}	
}
}
