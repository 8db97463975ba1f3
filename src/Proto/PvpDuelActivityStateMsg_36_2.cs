/*
 * Decodes a byte state and then a uint countdownTime. Both are fixed-width and read in that order.
 */
using System.IO;

namespace Proto
{
 //协议描述：武斗赛活动状态
 
public class PvpDuelActivityStateMsg_36_2
{
	public byte state;
	public uint countdownTime;
	public PvpDuelActivityStateMsg_36_2 ()
	{
	}
	public static int getCode()
	{
		return 9218;
	}	
	public void read(MemoryStream msdata)
	{
	  this.state = proto_util.readUByte(msdata);
	  this.countdownTime = proto_util.readUInt(msdata);
	}	
}
}
