/*
 * Decodes a ushort code followed by a byte sort; getCode returns 3079, equal to 12*256+7.
 */
using Proto;
using System.IO;

//::1207
namespace Proto{
public class MailDelAllMsg_12_7{

	public ushort code;
	public byte sort;

	public MailDelAllMsg_12_7(){
	}
	public static int getCode(){
		return 3079;
	}
	public void read(MemoryStream msdata){
		code = proto_util.readUShort(msdata);
		sort = proto_util.readUByte(msdata);
	}
}
}
