/*
 * Decodes a ushort code followed by a repeated run of uints, which proto_util.readLoopUInt
 * collects into appliedIds.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
 //协议描述：批量恢复申请
 
public class GuildOneKeyApplyMsg_31_44
{
	public ushort code;
	public List<uint> appliedIds = new List<uint>();
	public GuildOneKeyApplyMsg_31_44 ()
	{
	}
	public static int getCode()
	{
		return 7980;
	}	
	public void read(MemoryStream msdata)
	{
	  this.code = proto_util.readUShort(msdata);
	  proto_util.readLoopUInt(msdata, appliedIds);
	}	
}
}
