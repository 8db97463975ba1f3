/*
 * Decodes a ushort code, a 64-bit roleId and a byte restBoxCount, read back to back in declaration
 * order.
 */
using System.IO;

namespace Proto
{
 //协议描述：送宝箱返回
 
public class GuildPresentBoxMsg_31_50
{
	public ushort code;
	public ulong roleId;
	public byte restBoxCount;
	public GuildPresentBoxMsg_31_50 ()
	{
	}
	public static int getCode()
	{
		return 7986;
	}	
	public void read(MemoryStream msdata)
	{
	  this.code = proto_util.readUShort(msdata);
	  this.roleId = proto_util.readULong(msdata);
	  this.restBoxCount = proto_util.readUByte(msdata);
	}	
}
}
