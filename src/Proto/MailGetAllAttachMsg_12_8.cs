/*
 * Decodes a ushort code, a byte sort and then a uint idlist through readLoopUInt, strictly in that
 * order.
 */
using System.Collections.Generic;
using Proto;
using System.IO;

//::1208
namespace Proto{
public class MailGetAllAttachMsg_12_8{

	public ushort code;
	public byte sort;
	public List<uint> idlist = new List<uint>();

	public MailGetAllAttachMsg_12_8(){
	}
	public static int getCode(){
		return 3080;
	}
	public void read(MemoryStream msdata){
		code = proto_util.readUShort(msdata);
		sort = proto_util.readUByte(msdata);
		proto_util.readLoopUInt(msdata,idlist);
	}
}
}
