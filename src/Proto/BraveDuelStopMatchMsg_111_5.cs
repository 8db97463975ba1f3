/*
 * Decodes one ushort code, the same layout as BraveDuelStartMatchMsg_111_4; only getCode, 28421,
 * differs.
 */
using Proto;
using System.IO;

//::11105
namespace Proto{
public class BraveDuelStopMatchMsg_111_5{

	public ushort code;

	public BraveDuelStopMatchMsg_111_5(){
	}
	public static int getCode(){
		return 28421;
	}
	public void read(MemoryStream msdata){
		code = proto_util.readUShort(msdata);
	}
}
}
