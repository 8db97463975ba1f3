/*
 * The body consists of a single ushort code and nothing else.
 */
using System.IO;

namespace Proto
{
 //协议描述：辞去会长职位
 
public class GuildResignMsg_31_13
{
	public ushort code;
	public GuildResignMsg_31_13 ()
	{
	}
	public static int getCode()
	{
		return 7949;
	}	
	public void read(MemoryStream msdata)
	{
	  this.code = proto_util.readUShort(msdata);
	}	
}
}
