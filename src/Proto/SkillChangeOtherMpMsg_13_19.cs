/*
 * Decodes a ulong rid, a byte op and a ushort mp, in that order; getCode returns 3347, which is
 * 13*256+19.
 */
using Proto;
using System.IO;

//::13019
namespace Proto{
public class SkillChangeOtherMpMsg_13_19{

	public ulong rid;
	public byte op;
	public ushort mp;

	public SkillChangeOtherMpMsg_13_19(){
	}
	public static int getCode(){
		return 3347;
	}
	public void read(MemoryStream msdata){
		rid = proto_util.readULong(msdata);
		op = proto_util.readUByte(msdata);
		mp = proto_util.readUShort(msdata);
	}
}
}
