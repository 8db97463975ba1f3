/*
 * Decodes a ushort code and two byte counts, normalCount then guildCount, in the order they are
 * declared.
 */
using Proto;
using System.IO;

//::1206
namespace Proto{
public class MailNewMailInformMsg_12_6{

	public ushort code;
	public byte normalCount;
	public byte guildCount;

	public MailNewMailInformMsg_12_6(){
	}
	public static int getCode(){
		return 3078;
	}
	public void read(MemoryStream msdata){
		code = proto_util.readUShort(msdata);
		normalCount = proto_util.readUByte(msdata);
		guildCount = proto_util.readUByte(msdata);
	}
}
}
