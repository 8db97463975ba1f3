/*
 * The whole payload is a PRushBox list, which PRushBox.readLoop fills into boxList; getCode
 * returns 29188, equal to 114*256+4.
 */
using System.Collections.Generic;
using Proto;
using System.IO;

//::11404
namespace Proto{
public class GoldRushBoxListMsg_114_4{

	public List<PCustomDataType.PRushBox> boxList = new List<PCustomDataType.PRushBox>();

	public GoldRushBoxListMsg_114_4(){
	}
	public static int getCode(){
		return 29188;
	}
	public void read(MemoryStream msdata){
		PCustomDataType.PRushBox.readLoop(msdata,boxList);
	}
}
}
