/*
 * Decodes a uint skillids list and then the restPoint value.
 */
using System.Collections.Generic;
using Proto;
using System.IO;

//::13004
namespace Proto{
public class SkillInfoMsg_13_4{

	public uint restPoint;
	public List<uint> skillids = new List<uint>();

	public SkillInfoMsg_13_4(){
	}
	public static int getCode(){
		return 3332;
	}
	public void read(MemoryStream msdata){
		// The list comes before restPoint in the stream, the reverse of the declaration order.
		proto_util.readLoopUInt(msdata,skillids);
		restPoint = proto_util.readUInt(msdata);
	}
}
}
