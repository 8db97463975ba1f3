/*
 * Reads a ushort code followed by two single bytes, opt and mopUpState, in declaration order.
 */
using System.IO;

namespace Proto
{
 //协议描述：武道会扫荡
 
public class PvpDuelMopUpMsg_36_14
{
	public ushort code;
	public byte opt;
	public byte mopUpState;
	public PvpDuelMopUpMsg_36_14 ()
	{
	}
	public static int getCode()
	{
		return 9230;
	}	
	public void read(MemoryStream msdata)
	{
	  this.code = proto_util.readUShort(msdata);
	  this.opt = proto_util.readUByte(msdata);
	  this.mopUpState = proto_util.readUByte(msdata);
	}	
}
}
