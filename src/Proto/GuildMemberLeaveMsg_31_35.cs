/*
 * The body is a repeated sequence of ulong values, which proto_util.readLoopULong reads into list.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
 //协议描述：成员离开公会
 
public class GuildMemberLeaveMsg_31_35
{
	public List<ulong> list = new List<ulong>();
	public GuildMemberLeaveMsg_31_35 ()
	{
	}
	public static int getCode()
	{
		return 7971;
	}	
	public void read(MemoryStream msdata)
	{
	  proto_util.readLoopULong(msdata, list);
	}	
}
}
