/*
 * Decodes a single uint restPoint; getCode returns 3331, equal to 13*256+3.
 */
using Proto;
using System.IO;

//::13003
namespace Proto{
public class SkillPointMsg_13_3{

	public uint restPoint;

	public SkillPointMsg_13_3(){
	}
	public static int getCode(){
		return 3331;
	}
	public void read(MemoryStream msdata){
		restPoint = proto_util.readUInt(msdata);
	}
}
}
