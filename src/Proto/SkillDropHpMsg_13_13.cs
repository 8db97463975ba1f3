/*
 * Decodes nine scalar fields in declaration order: roleId, type, petId and dropHp, then actorType,
 * actorId and actorPet, and finally missTimes and hurtType.
 */
using Proto;
using System.IO;

//::13013
namespace Proto{
public class SkillDropHpMsg_13_13{

	public ulong roleId;
	public byte type;
	public uint petId;
	public ulong dropHp;
	public byte actorType;
	public ulong actorId;
	public uint actorPet;
	public byte missTimes;
	public byte hurtType;

	public SkillDropHpMsg_13_13(){
	}
	public static int getCode(){
		return 3341;
	}
	public void read(MemoryStream msdata){
		roleId = proto_util.readULong(msdata);
		type = proto_util.readUByte(msdata);
		petId = proto_util.readUInt(msdata);
		dropHp = proto_util.readULong(msdata);
		// The actor group is read as byte, ulong, uint, unlike the first group's ulong, byte,
		// uint, so the two cannot share one read helper.
		actorType = proto_util.readUByte(msdata);
		actorId = proto_util.readULong(msdata);
		actorPet = proto_util.readUInt(msdata);
		missTimes = proto_util.readUByte(msdata);
		hurtType = proto_util.readUByte(msdata);
	}
}
}
