/*
 * Decodes a ushort code, a list of uint mail ids and then a byte count.
 */
using System.Collections.Generic;
using Proto;
using System.IO;

//::1203
namespace Proto{
public class MailDelMailMsg_12_3{

	public ushort code;
	public byte totalCount;
	public List<uint> mailIds = new List<uint>();

	public MailDelMailMsg_12_3(){
	}
	public static int getCode(){
		return 3075;
	}
	public void read(MemoryStream msdata){
		code = proto_util.readUShort(msdata);
		// The stream carries the list before totalCount, which is the reverse of the declaration
		// order.
		proto_util.readLoopUInt(msdata,mailIds);
		totalCount = proto_util.readUByte(msdata);
	}
}
}
