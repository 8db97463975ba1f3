/*
 * Decodes a byte seq, a uint skillId and a byte dir, then a PTarget list. The three scalars are
 * read before PTarget.readLoop, matching their place in the stream.
 */
using System.Collections.Generic;
using Proto;
using System.IO;

//::13010
namespace Proto{
public class SkillMonWorkMsg_13_10{

	public byte seq;
	public uint skillId;
	public byte dir;
	public List<PCustomDataType.PTarget> target = new List<PCustomDataType.PTarget>();

	public SkillMonWorkMsg_13_10(){
	}
	public static int getCode(){
		return 3338;
	}
	public void read(MemoryStream msdata){
		seq = proto_util.readUByte(msdata);
		skillId = proto_util.readUInt(msdata);
		dir = proto_util.readUByte(msdata);
		PCustomDataType.PTarget.readLoop(msdata,target);
	}
}
}
