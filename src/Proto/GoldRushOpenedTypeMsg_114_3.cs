/*
 * Decodes a single byte list, type, through proto_util.readLoopUByte into the list created with
 * the instance.
 */
using System.Collections.Generic;
using Proto;
using System.IO;

//::11403
namespace Proto{
public class GoldRushOpenedTypeMsg_114_3{

	public List<byte> type = new List<byte>();

	public GoldRushOpenedTypeMsg_114_3(){
	}
	public static int getCode(){
		return 29187;
	}
	public void read(MemoryStream msdata){
		proto_util.readLoopUByte(msdata,type);
	}
}
}
