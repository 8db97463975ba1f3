/*
 * Reads a ushort code, the bytes count and roll, a uint gold, and finally PKeyValue pairs into
 * gift, in that order.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
 //协议描述：返回摇一摇
 
public class GuildShakeMsg_31_48
{
	public ushort code;
	public byte count;
	public byte roll;
	public uint gold;
	public List<PKeyValue> gift = new List<PKeyValue>();
	public GuildShakeMsg_31_48 ()
	{
	}
	public static int getCode()
	{
		return 7984;
	}	
	public void read(MemoryStream msdata)
	{
	  this.code = proto_util.readUShort(msdata);
	  this.count = proto_util.readUByte(msdata);
	  this.roll = proto_util.readUByte(msdata);
	  this.gold = proto_util.readUInt(msdata);
	  // This is read last, after all four fixed fields.
	  PKeyValue.readLoop(msdata, gift); 
	}	
}
}
