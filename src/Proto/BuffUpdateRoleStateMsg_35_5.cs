/*
 * Decodes a roleId followed by a state, both uint, in wire order. Nothing else is read.
 */
using System.IO;

namespace Proto
{
 //协议描述：玩家状态（战斗中）
 
public class BuffUpdateRoleStateMsg_35_5
{
	public uint roleId;
	public uint state;
	public BuffUpdateRoleStateMsg_35_5 ()
	{
	}
	public static int getCode()
	{
		return 8965;
	}	
	public void read(MemoryStream msdata)
	{
	  this.roleId = proto_util.readUInt(msdata);
	  this.state = proto_util.readUInt(msdata);
	}	
}
}
