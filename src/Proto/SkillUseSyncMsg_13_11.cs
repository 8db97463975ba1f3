/*
 * Decodes nine fields in declaration order: a ulong id, a byte type, uint petId and skillId, then
 * five ushort values x, y, angle, targetX and targetY.
 */
using Proto;
using System.IO;

//::13011
namespace Proto{
public class SkillUseSyncMsg_13_11{

	public ulong id;
	public byte type;
	public uint petId;
	public uint skillId;
	public ushort x;
	public ushort y;
	public ushort angle;
	public ushort targetX;
	public ushort targetY;

	public SkillUseSyncMsg_13_11(){
	}
	public static int getCode(){
		return 3339;
	}
	public void read(MemoryStream msdata){
		id = proto_util.readULong(msdata);
		type = proto_util.readUByte(msdata);
		petId = proto_util.readUInt(msdata);
		skillId = proto_util.readUInt(msdata);
		x = proto_util.readUShort(msdata);
		y = proto_util.readUShort(msdata);
		// angle sits between the two pairs of ushort values, so it must be read after y and before
		// targetX.
		angle = proto_util.readUShort(msdata);
		targetX = proto_util.readUShort(msdata);
		targetY = proto_util.readUShort(msdata);
	}
}
}
