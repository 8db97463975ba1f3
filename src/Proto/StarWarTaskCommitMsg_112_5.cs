/*
 * Decodes one ushort code, the same layout as StarWarTaskAcceptMsg_112_4, with getCode returning
 * 28677.
 */
using Proto;
using System.IO;

//::11205
namespace Proto{
public class StarWarTaskCommitMsg_112_5{

	public ushort code;

	public StarWarTaskCommitMsg_112_5(){
	}
	public static int getCode(){
		return 28677;
	}
	public void read(MemoryStream msdata){
		code = proto_util.readUShort(msdata);
	}
}
}
