/*
 * Decodes a header of byte seq, uint skillId, byte type and ulong actId, then a PDamage list. All
 * four header fields must be read before readLoop fills damage. getCode returns 3330, that is
 * 13*256+2.
 */
using System.Collections.Generic;
using Proto;
using System.IO;

//::13002
namespace Proto{
public class SkillDamageMsg_13_2{

	public byte seq;
	public uint skillId;
	public byte type;
	public ulong actId;
	public List<PCustomDataType.PDamage> damage = new List<PCustomDataType.PDamage>();

	public SkillDamageMsg_13_2(){
	}
	public static int getCode(){
		return 3330;
	}
	public void read(MemoryStream msdata){
		seq = proto_util.readUByte(msdata);
		skillId = proto_util.readUInt(msdata);
		type = proto_util.readUByte(msdata);
		actId = proto_util.readULong(msdata);
		PCustomDataType.PDamage.readLoop(msdata,damage);
	}
}
}
