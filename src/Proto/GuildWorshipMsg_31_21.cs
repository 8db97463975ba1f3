/*
 * The body holds only code, read as a uint rather than a ushort.
 */
using System.IO;

namespace Proto
{
 //协议描述：会长捐献
 
public class GuildWorshipMsg_31_21
{
	public uint code;
	public GuildWorshipMsg_31_21 ()
	{
	}
	public static int getCode()
	{
		return 7957;
	}	
	public void read(MemoryStream msdata)
	{
	  this.code = proto_util.readUInt(msdata);
	}	
}
}
