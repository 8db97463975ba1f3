/*
 * Reads a byte state and then a uint restTime. The two reads happen one after the other, which
 * fixes their order.
 */
using System.IO;

namespace Proto
{
 //协议描述：会领资源状态
 
public class GuildMineStateMsg_31_61
{
	public byte state;
	public uint restTime;
	public GuildMineStateMsg_31_61 ()
	{
	}
	public static int getCode()
	{
		return 7997;
	}	
	public void read(MemoryStream msdata)
	{
	  this.state = proto_util.readUByte(msdata);
	  this.restTime = proto_util.readUInt(msdata);
	}	
}
}
