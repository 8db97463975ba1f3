/*
 * Decodes a bool canGetGift, three count/max byte pairs for gifts, boxes and stock, and finally a
 * uint salary.
 */
using System.IO;

namespace Proto
{
 //协议描述：公会福利信息
 
public class GuildWelfareMsg_31_45
{
	public bool canGetGift;
	public byte giftCount;
	public byte giftCountMax;
	public byte boxCount;
	public byte boxCountMax;
	public byte stockCount;
	public byte stockCountMax;
	public uint salary;
	public GuildWelfareMsg_31_45 ()
	{
	}
	public static int getCode()
	{
		return 7981;
	}	
	public void read(MemoryStream msdata)
	{
	  this.canGetGift = proto_util.readBool(msdata);
	  // Each count is read just before its max, so the pairs alternate on the wire. Every one of
	  // these bytes holds 0 to 255.
	  this.giftCount = proto_util.readUByte(msdata);
	  this.giftCountMax = proto_util.readUByte(msdata);
	  this.boxCount = proto_util.readUByte(msdata);
	  this.boxCountMax = proto_util.readUByte(msdata);
	  this.stockCount = proto_util.readUByte(msdata);
	  this.stockCountMax = proto_util.readUByte(msdata);
	  this.salary = proto_util.readUInt(msdata);
	}	
}
}
