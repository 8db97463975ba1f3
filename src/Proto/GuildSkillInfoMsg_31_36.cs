/*
 * The body is a repeated run of uints, which proto_util.readLoopUInt reads into list.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
 //协议描述：神坛技能信息
 
public class GuildSkillInfoMsg_31_36
{
	public List<uint> list = new List<uint>();
	public GuildSkillInfoMsg_31_36 ()
	{
	}
	public static int getCode()
	{
		return 7972;
	}	
	public void read(MemoryStream msdata)
	{
	  proto_util.readLoopUInt(msdata, list);
	}	
}
}
