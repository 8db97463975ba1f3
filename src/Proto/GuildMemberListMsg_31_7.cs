/*
 * Decodes a ushort code, a uint guildId, the bytes sum and page, and then the PGuildMember entries
 * into list, in that order.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
 //协议描述：返回成员列表
 
public class GuildMemberListMsg_31_7
{
	public ushort code;
	public uint guildId;
	public byte sum;
	public byte page;
	public List<PGuildMember> list = new List<PGuildMember>();
	public GuildMemberListMsg_31_7 ()
	{
	}
	public static int getCode()
	{
		return 7943;
	}	
	public void read(MemoryStream msdata)
	{
	  this.code = proto_util.readUShort(msdata);
	  this.guildId = proto_util.readUInt(msdata);
	  // Both sum and page are bytes, so each is limited to 0 through 255.
	  this.sum = proto_util.readUByte(msdata);
	  this.page = proto_util.readUByte(msdata);
	  PGuildMember.readLoop(msdata, list); 
	}	
}
}
