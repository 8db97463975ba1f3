/*
 * Decodes a ushort code, a byte group, a ulong otherId, a byte job and a string name, in that
 * order.
 */
using System.IO;

namespace Proto
{
 //协议描述：匹配到玩家
 
public class PvpDuelMatchResultMsg_36_7
{
	public ushort code;
	public byte group;
	public ulong otherId;
	public byte job;
	public string name = string.Empty;
	public PvpDuelMatchResultMsg_36_7 ()
	{
	}
	public static int getCode()
	{
		return 9223;
	}	
	public void read(MemoryStream msdata)
	{
	  this.code = proto_util.readUShort(msdata);
	  this.group = proto_util.readUByte(msdata);
	  this.otherId = proto_util.readULong(msdata);
	  this.job = proto_util.readUByte(msdata);
	   // name is read last, so its length decides where the stream ends up.
	   this.name = proto_util.readString(msdata);
	}	
}
}
