/*
 * Decodes a ushort code followed by a byte groupId, and read must take them in that order.
 */
using Proto;
using System.IO;

//::11006
namespace Proto{
public class CardUseGroupMsg_110_6{

	public ushort code;
	public byte groupId;

	public CardUseGroupMsg_110_6(){
	}
	public static int getCode(){
		return 28166;
	}
	public void read(MemoryStream msdata){
		code = proto_util.readUShort(msdata);
		groupId = proto_util.readUByte(msdata);
	}
}
}
