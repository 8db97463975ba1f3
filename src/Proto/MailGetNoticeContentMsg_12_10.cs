/*
 * Decodes a uint id followed by the content string; content stays string.Empty until read replaces
 * it.
 */
using Proto;
using System.IO;

//::12010
namespace Proto{
public class MailGetNoticeContentMsg_12_10{

	public uint id;
	public string content = string.Empty;

	public MailGetNoticeContentMsg_12_10(){
	}
	public static int getCode(){
		return 3082;
	}
	public void read(MemoryStream msdata){
		id = proto_util.readUInt(msdata);
		content = proto_util.readString(msdata);
	}
}
}
