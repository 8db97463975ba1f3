/*
 * The body is one ushort, code. Read takes nothing more from the stream.
 */
using System.IO;

namespace Proto
{
 //协议描述：取消匹配返回
 
public class PvpDuelCancelMatchMsg_36_6
{
	public ushort code;
	public PvpDuelCancelMatchMsg_36_6 ()
	{
	}
	public static int getCode()
	{
		return 9222;
	}	
	public void read(MemoryStream msdata)
	{
	  this.code = proto_util.readUShort(msdata);
	}	
}
}
