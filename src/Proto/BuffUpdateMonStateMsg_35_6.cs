/*
 * Decodes two unsigned 32-bit values, monId then state, read in that fixed order from the stream.
 */
using System.IO;

namespace Proto
{
 //协议描述：怪物状态
 
public class BuffUpdateMonStateMsg_35_6
{
	public uint monId;
	public uint state;
	public BuffUpdateMonStateMsg_35_6 ()
	{
	}
	public static int getCode()
	{
		return 8966;
	}	
	public void read(MemoryStream msdata)
	{
	  this.monId = proto_util.readUInt(msdata);
	  this.state = proto_util.readUInt(msdata);
	}	
}
}
