/*
 * Decodes two ushorts in order, code then waitTime, so waitTime cannot exceed 65535.
 */
using System.IO;

namespace Proto
{
 //协议描述：请求分组状态返回
 
public class PvpDuelClickMatchMsg_36_5
{
	public ushort code;
	public ushort waitTime;
	public PvpDuelClickMatchMsg_36_5 ()
	{
	}
	public static int getCode()
	{
		return 9221;
	}	
	public void read(MemoryStream msdata)
	{
	  this.code = proto_util.readUShort(msdata);
	  this.waitTime = proto_util.readUShort(msdata);
	}	
}
}
