/*
 * Decodes a uint npc, then num and maxNum as single bytes, so both counts range from 0 to 255.
 */
using System.IO;

namespace Proto
{
 //协议描述：强盗
 
public class GuildRobberMapInfoMsg_31_56
{
	public uint npc;
	public byte num;
	public byte maxNum;
	public GuildRobberMapInfoMsg_31_56 ()
	{
	}
	public static int getCode()
	{
		return 7992;
	}	
	public void read(MemoryStream msdata)
	{
	  this.npc = proto_util.readUInt(msdata);
	  this.num = proto_util.readUByte(msdata);
	  this.maxNum = proto_util.readUByte(msdata);
	}	
}
}
