/*
 * Decodes one ushort code, the same layout as BraveDuelStopMatchMsg_111_5, with getCode returning
 * 28426.
 */
using Proto;
using System.IO;

//::111010
namespace Proto{
public class BraveDuelUseGoodsMsg_111_10{

	public ushort code;

	public BraveDuelUseGoodsMsg_111_10(){
	}
	public static int getCode(){
		return 28426;
	}
	public void read(MemoryStream msdata){
		code = proto_util.readUShort(msdata);
	}
}
}
