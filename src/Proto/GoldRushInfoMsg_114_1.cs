/*
 * Decodes two lists in sequence: a byte list through proto_util.readLoopUByte, then a PRushBox
 * list. Swapping the two reads would misparse the stream.
 */
using System.Collections.Generic;
using Proto;
using System.IO;

//::11401
namespace Proto{
public class GoldRushInfoMsg_114_1{

	public List<byte> opened = new List<byte>();
	public List<PCustomDataType.PRushBox> boxList = new List<PCustomDataType.PRushBox>();

	public GoldRushInfoMsg_114_1(){
	}
	public static int getCode(){
		return 29185;
	}
	public void read(MemoryStream msdata){
		proto_util.readLoopUByte(msdata,opened);
		PCustomDataType.PRushBox.readLoop(msdata,boxList);
	}
}
}
