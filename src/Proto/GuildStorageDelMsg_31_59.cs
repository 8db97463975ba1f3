/*
 * Decodes a ushort code followed by a uint id, which together make up the whole body.
 */
using System.IO;

namespace Proto
{
 //协议描述：会领回复仓库删除
 
public class GuildStorageDelMsg_31_59
{
	public ushort code;
	public uint id;
	public GuildStorageDelMsg_31_59 ()
	{
	}
	public static int getCode()
	{
		return 7995;
	}	
	public void read(MemoryStream msdata)
	{
	  this.code = proto_util.readUShort(msdata);
	  this.id = proto_util.readUInt(msdata);
	}	
}
}
