/*
 * Decodes one ushort code; getCode returns 29186, equal to 114*256+2.
 */
using Proto;
using System.IO;

//::11402
namespace Proto{
public class GoldRushFightSuccMsg_114_2{

	public ushort code;

	public GoldRushFightSuccMsg_114_2(){
	}
	public static int getCode(){
		return 29186;
	}
	public void read(MemoryStream msdata){
		code = proto_util.readUShort(msdata);
	}
}
}
