/*
 * Decodes one ushort time value; getCode returns 28673, equal to 112*256+1.
 */
using Proto;
using System.IO;

//::11201
namespace Proto{
public class StarWarStateMsg_112_1{

	public ushort time;

	public StarWarStateMsg_112_1(){
	}
	public static int getCode(){
		return 28673;
	}
	public void read(MemoryStream msdata){
		time = proto_util.readUShort(msdata);
	}
}
}
