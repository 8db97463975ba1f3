/*
 * Decodes a ulong id and then a ushort mp; getCode returns 3346, which is 13*256+18.
 */
using Proto;
using System.IO;

//::13018
namespace Proto{
public class SkillSyncMpMsg_13_18{

	public ulong id;
	public ushort mp;

	public SkillSyncMpMsg_13_18(){
	}
	public static int getCode(){
		return 3346;
	}
	public void read(MemoryStream msdata){
		id = proto_util.readULong(msdata);
		mp = proto_util.readUShort(msdata);
	}
}
}
