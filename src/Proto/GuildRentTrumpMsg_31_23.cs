/*
 * Decodes code and id, both as uints. Note that code here is a uint rather than a ushort.
 */
using System.IO;

namespace Proto
{
 //协议描述：租用出租战龙
 
public class GuildRentTrumpMsg_31_23
{
	public uint code;
	public uint id;
	public GuildRentTrumpMsg_31_23 ()
	{
	}
	public static int getCode()
	{
		return 7959;
	}	
	public void read(MemoryStream msdata)
	{
	  this.code = proto_util.readUInt(msdata);
	  this.id = proto_util.readUInt(msdata);
	}	
}
}
