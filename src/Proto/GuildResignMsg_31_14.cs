/*
 * Carries one ushort, code, read once from the stream.
 */
using System.IO;

namespace Proto
{
 //协议描述：任命会长职位回
 
public class GuildResignMsg_31_14
{
	public ushort code;
	public GuildResignMsg_31_14 ()
	{
	}
	public static int getCode()
	{
		return 7950;
	}	
	public void read(MemoryStream msdata)
	{
	  this.code = proto_util.readUShort(msdata);
	}	
}
}
