/*
 * Decodes a ushort code followed by a uint mailId, in that order.
 */
using Proto;
using System.IO;

//::1204
namespace Proto{
public class MailTakeAttachMsg_12_4{

	public ushort code;
	public uint mailId;

	public MailTakeAttachMsg_12_4(){
	}
	public static int getCode(){
		return 3076;
	}
	public void read(MemoryStream msdata){
		code = proto_util.readUShort(msdata);
		mailId = proto_util.readUInt(msdata);
	}
}
}
