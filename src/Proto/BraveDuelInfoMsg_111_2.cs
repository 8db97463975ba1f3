/*
 * Decodes a duel status message. read takes ten scalar fields and then the goods list, strictly in
 * declaration order, because each value starts where the previous one ended in the stream.
 */
using System.Collections.Generic;
using Proto;
using System.IO;

//::11102
namespace Proto{
public class BraveDuelInfoMsg_111_2{

	public byte section;
	public ushort winPos;
	public ushort scorePos;
	public ulong hp;
	public uint mp;
	public uint win;
	public uint score;
	public uint winMax;
	public uint scoreSum;
	public byte rankId;
	public List<PCustomDataType.PKeyValue> goodsList = new List<PCustomDataType.PKeyValue>();

	public BraveDuelInfoMsg_111_2(){
	}
	public static int getCode(){
		return 28418;
	}
	public void read(MemoryStream msdata){
		section = proto_util.readUByte(msdata);
		winPos = proto_util.readUShort(msdata);
		scorePos = proto_util.readUShort(msdata);
		// hp is the only ulong here, so it uses readULong, while mp and the four counters use
		// readUInt.
		hp = proto_util.readULong(msdata);
		mp = proto_util.readUInt(msdata);
		win = proto_util.readUInt(msdata);
		score = proto_util.readUInt(msdata);
		winMax = proto_util.readUInt(msdata);
		scoreSum = proto_util.readUInt(msdata);
		rankId = proto_util.readUByte(msdata);
		PCustomDataType.PKeyValue.readLoop(msdata,goodsList);
	}
}
}
