/*
 * Decodes a ushort code and then a PKeyValue reward list. The code is read first, matching the
 * order in the stream.
 */
using System.Collections.Generic;
using Proto;
using System.IO;

//::11405
namespace Proto{
public class GoldRushOptBoxMsg_114_5{

	public ushort code;
	public List<PCustomDataType.PKeyValue> reward = new List<PCustomDataType.PKeyValue>();

	public GoldRushOptBoxMsg_114_5(){
	}
	public static int getCode(){
		return 29189;
	}
	public void read(MemoryStream msdata){
		code = proto_util.readUShort(msdata);
		PCustomDataType.PKeyValue.readLoop(msdata,reward);
	}
}
}
