/*
 * The body is one unsigned byte, stored in state. Read takes nothing else from the stream.
 */
using System.IO;

namespace Proto
{
 //协议描述：抽到10次，开始强制抽十次了
 
public class ChoujiangFirstTenTimesMsg_33_5
{
	public byte state;
	public ChoujiangFirstTenTimesMsg_33_5 ()
	{
	}
	public static int getCode()
	{
		return 8453;
	}	
	public void read(MemoryStream msdata)
	{
	  this.state = proto_util.readUByte(msdata);
	}	
}
}
