/*
 * Decodes one ushort time value; getCode returns 28417, equal to 111*256+1.
 */
using Proto;
using System.IO;

//::11101
namespace Proto{
public class BraveDuelStateMsg_111_1{

	public ushort time;

	public BraveDuelStateMsg_111_1(){
	}
	public static int getCode(){
		return 28417;
	}
	public void read(MemoryStream msdata){
		time = proto_util.readUShort(msdata);
	}
}
}
