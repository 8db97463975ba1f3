/*
 * Decodes eight fields in declaration order. First come rid, petId, buffId and the ushort level;
 * then the actor group actorType, actorId and actorPet; last is the byte petEvolution.
 */
using Proto;
using System.IO;

//::13014
namespace Proto{
public class SkillPetBuffMsg_13_14{

	public ulong rid;
	public uint petId;
	public uint buffId;
	public ushort level;
	public byte actorType;
	public ulong actorId;
	public uint actorPet;
	public byte petEvolution;

	public SkillPetBuffMsg_13_14(){
	}
	public static int getCode(){
		return 3342;
	}
	public void read(MemoryStream msdata){
		rid = proto_util.readULong(msdata);
		petId = proto_util.readUInt(msdata);
		buffId = proto_util.readUInt(msdata);
		level = proto_util.readUShort(msdata);
		actorType = proto_util.readUByte(msdata);
		actorId = proto_util.readULong(msdata);
		actorPet = proto_util.readUInt(msdata);
		petEvolution = proto_util.readUByte(msdata);
	}
}
}
