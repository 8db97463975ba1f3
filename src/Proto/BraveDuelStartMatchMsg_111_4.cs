/*
 * Decodes one ushort code; getCode returns 28420, which equals 111*256+4.
 */
using Proto;
using System.IO;

//::11104
namespace Proto{
public class BraveDuelStartMatchMsg_111_4{

	public ushort code;

	public BraveDuelStartMatchMsg_111_4(){
	}
	public static int getCode(){
		return 28420;
	}
	public void read(MemoryStream msdata){
		code = proto_util.readUShort(msdata);
	}
}
}
