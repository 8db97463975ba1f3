/*
 * Decodes a body made only of PGuildMember records, which PGuildMember.readLoop fills into list.
 * No header fields come before them.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
 //协议描述：成员加入公会
 
public class GuildMemberJoinMsg_31_34
{
	public List<PGuildMember> list = new List<PGuildMember>();
	public GuildMemberJoinMsg_31_34 ()
	{
	}
	public static int getCode()
	{
		return 7970;
	}	
	public void read(MemoryStream msdata)
	{
	  PGuildMember.readLoop(msdata, list); 
	}	
}
}
