/*
 * Decodes a byte type, a 64-bit objectId and a uint state. They are read one after another, so the
 * field order must match the sender.
 */
using System.IO;

namespace Proto
{
 //协议描述：玩家/怪物状态更新
 
public class BuffUpdateStateMsg_35_5
{
	public byte type;
	public ulong objectId;
	public uint state;
	public BuffUpdateStateMsg_35_5 ()
	{
	}
	public static int getCode()
	{
		return 8965;
	}	
	public void read(MemoryStream msdata)
	{
	  this.type = proto_util.readUByte(msdata);
	  this.objectId = proto_util.readULong(msdata);
	  this.state = proto_util.readUInt(msdata);
	}	
}
}
