/*
 * Decodes a ushort code followed by goodsId and num as uints. The fields are fixed-width and read
 * in declaration order.
 */
using System.IO;

namespace Proto
{
 //协议描述：抽奖兑换
 
public class ChoujiangExchangeMsg_33_8
{
	public ushort code;
	public uint goodsId;
	public uint num;
	public ChoujiangExchangeMsg_33_8 ()
	{
	}
	public static int getCode()
	{
		return 8456;
	}	
	public void read(MemoryStream msdata)
	{
	  this.code = proto_util.readUShort(msdata);
	  this.goodsId = proto_util.readUInt(msdata);
	  this.num = proto_util.readUInt(msdata);
	}	
}
}
