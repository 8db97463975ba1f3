/*
 * Decodes a ulong id, a uint skillId, two ushort values x and y, and a ulong hp. Each is read in
 * declaration order.
 */
using Proto;
using System.IO;

//::13016
namespace Proto{
public class SkillAddShieldMsg_13_16{

	public ulong id;
	public uint skillId;
	public ushort x;
	public ushort y;
	public ulong hp;

	public SkillAddShieldMsg_13_16(){
	}
	public static int getCode(){
		return 3344;
	}
	public void read(MemoryStream msdata){
		id = proto_util.readULong(msdata);
		skillId = proto_util.readUInt(msdata);
		x = proto_util.readUShort(msdata);
		y = proto_util.readUShort(msdata);
		hp = proto_util.readULong(msdata);
	}
}
}
