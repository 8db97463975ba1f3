/*
 * Decodes a single ushort code; getCode returns 28162, which is 110*256+2.
 */
using Proto;
using System.IO;

//::11002
namespace Proto{
public class CardViewMsg_110_2{

	public ushort code;

	public CardViewMsg_110_2(){
	}
	public static int getCode(){
		return 28162;
	}
	public void read(MemoryStream msdata){
		code = proto_util.readUShort(msdata);
	}
}
}
