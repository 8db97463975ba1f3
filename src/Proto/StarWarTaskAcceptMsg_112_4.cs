/*
 * Decodes one ushort code; getCode returns 28676, which is 112*256+4.
 */
using Proto;
using System.IO;

//::11204
namespace Proto{
public class StarWarTaskAcceptMsg_112_4{

	public ushort code;

	public StarWarTaskAcceptMsg_112_4(){
	}
	public static int getCode(){
		return 28676;
	}
	public void read(MemoryStream msdata){
		code = proto_util.readUShort(msdata);
	}
}
}
