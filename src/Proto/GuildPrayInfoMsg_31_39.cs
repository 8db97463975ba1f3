/*
 * Decodes three single bytes in order: prayTimes, maxPrayTimes and pos. Each can hold 0 through
 * 255.
 */
using System.IO;

namespace Proto
{
 //协议描述：返回祈福信息
 
public class GuildPrayInfoMsg_31_39
{
	public byte prayTimes;
	public byte maxPrayTimes;
	public byte pos;
	public GuildPrayInfoMsg_31_39 ()
	{
	}
	public static int getCode()
	{
		return 7975;
	}	
	public void read(MemoryStream msdata)
	{
	  this.prayTimes = proto_util.readUByte(msdata);
	  this.maxPrayTimes = proto_util.readUByte(msdata);
	  this.pos = proto_util.readUByte(msdata);
	}	
}
}
