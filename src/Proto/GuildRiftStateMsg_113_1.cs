/*
 * Decodes one ushort time value; getCode returns 28929, which is 113*256+1.
 */
using Proto;
using System.IO;

//::11301
namespace Proto{
public class GuildRiftStateMsg_113_1{

	public ushort time;

	public GuildRiftStateMsg_113_1(){
	}
	public static int getCode(){
		return 28929;
	}
	public void read(MemoryStream msdata){
		time = proto_util.readUShort(msdata);
	}
}
}
