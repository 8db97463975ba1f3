/*
 * Decodes three bytes in fixed order, count, max and luckyNo, each limited to 0 through 255.
 */
using System.IO;

namespace Proto
{
 //协议描述：摇一摇信息
 
public class GuildShakeInfoMsg_31_47
{
	public byte count;
	public byte max;
	public byte luckyNo;
	public GuildShakeInfoMsg_31_47 ()
	{
	}
	public static int getCode()
	{
		return 7983;
	}	
	public void read(MemoryStream msdata)
	{
	  this.count = proto_util.readUByte(msdata);
	  this.max = proto_util.readUByte(msdata);
	  this.luckyNo = proto_util.readUByte(msdata);
	}	
}
}
