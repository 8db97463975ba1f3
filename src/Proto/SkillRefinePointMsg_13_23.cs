/*
 * Decodes a bool hint through readBool and then a uint point, with the bool first in the stream.
 */
using Proto;
using System.IO;

//::13023
namespace Proto{
public class SkillRefinePointMsg_13_23{

	public bool hint;
	public uint point;

	public SkillRefinePointMsg_13_23(){
	}
	public static int getCode(){
		return 3351;
	}
	public void read(MemoryStream msdata){
		hint = proto_util.readBool(msdata);
		point = proto_util.readUInt(msdata);
	}
}
}
