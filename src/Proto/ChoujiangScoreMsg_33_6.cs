/*
 * The body is a single uint, stored in score. Read consumes nothing more.
 */
using System.IO;

namespace Proto
{
 //协议描述：抽奖积分
 
public class ChoujiangScoreMsg_33_6
{
	public uint score;
	public ChoujiangScoreMsg_33_6 ()
	{
	}
	public static int getCode()
	{
		return 8454;
	}	
	public void read(MemoryStream msdata)
	{
	  this.score = proto_util.readUInt(msdata);
	}	
}
}
