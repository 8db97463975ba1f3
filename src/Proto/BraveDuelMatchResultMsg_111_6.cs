/*
 * Decodes a match-result message into five fields, read in declaration order and ending with the
 * name string.
 */
using Proto;
using System.IO;

//::11106
namespace Proto{
public class BraveDuelMatchResultMsg_111_6{

	public byte group;
	public ulong otherId;
	public ushort serverId;
	public byte job;
	/// <summary>
	/// name starts as string.Empty, so it is non-null even before read runs.
	/// </summary>
	public string name = string.Empty;

	public BraveDuelMatchResultMsg_111_6(){
	}
	public static int getCode(){
		return 28422;
	}
	public void read(MemoryStream msdata){
		group = proto_util.readUByte(msdata);
		otherId = proto_util.readULong(msdata);
		serverId = proto_util.readUShort(msdata);
		job = proto_util.readUByte(msdata);
		name = proto_util.readString(msdata);
	}
}
}
