/*
 * Decodes a ushort code and two uint ids, refineId before newRefineId, in declaration order;
 * getCode returns 3350, equal to 13*256+22.
 */
using Proto;
using System.IO;

//::13022
namespace Proto{
public class SkillUpgradeRefineMsg_13_22{

	public ushort code;
	public uint refineId;
	public uint newRefineId;

	public SkillUpgradeRefineMsg_13_22(){
	}
	public static int getCode(){
		return 3350;
	}
	public void read(MemoryStream msdata){
		code = proto_util.readUShort(msdata);
		refineId = proto_util.readUInt(msdata);
		newRefineId = proto_util.readUInt(msdata);
	}
}
}
