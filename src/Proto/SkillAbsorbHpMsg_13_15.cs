/*
 * Decodes a byte type, a ulong rid, a uint petId and a ulong addHp, read one after another in
 * declaration order.
 */
using Proto;
using System.IO;

//::13015
namespace Proto{
public class SkillAbsorbHpMsg_13_15{

	public byte type;
	public ulong rid;
	public uint petId;
	public ulong addHp;

	public SkillAbsorbHpMsg_13_15(){
	}
	public static int getCode(){
		return 3343;
	}
	public void read(MemoryStream msdata){
		type = proto_util.readUByte(msdata);
		rid = proto_util.readULong(msdata);
		petId = proto_util.readUInt(msdata);
		addHp = proto_util.readULong(msdata);
	}
}
}
