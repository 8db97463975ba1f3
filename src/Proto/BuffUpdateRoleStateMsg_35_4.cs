/*
 * Reads roleId and then state as uints. The body is just these two values back to back.
 */
using System.IO;

namespace Proto
{
 //协议描述：玩家状态（居家地图）
 
public class BuffUpdateRoleStateMsg_35_4
{
	public uint roleId;
	public uint state;
	public BuffUpdateRoleStateMsg_35_4 ()
	{
	}
	public static int getCode()
	{
		return 8964;
	}	
	public void read(MemoryStream msdata)
	{
	  this.roleId = proto_util.readUInt(msdata);
	  this.state = proto_util.readUInt(msdata);
	}	
}
}
