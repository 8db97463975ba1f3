/*
 * Decodes a battle-result message from a MemoryStream. read fills the four byte fields in
 * declaration order and then the PKeyValue goods list, so one call populates a fresh instance.
 */
using System.Collections.Generic;
using Proto;
using System.IO;

//::11108
namespace Proto{
public class BraveDuelBattleResultMsg_111_8{

	public byte result;
	public byte win;
	public byte winScore;
	public byte killScore;
	public List<PCustomDataType.PKeyValue> goodsList = new List<PCustomDataType.PKeyValue>();

	public BraveDuelBattleResultMsg_111_8(){
	}
	public static int getCode(){
		// 28424 equals 111*256+8.
		return 28424;
	}
	public void read(MemoryStream msdata){
		result = proto_util.readUByte(msdata);
		win = proto_util.readUByte(msdata);
		winScore = proto_util.readUByte(msdata);
		killScore = proto_util.readUByte(msdata);
		PCustomDataType.PKeyValue.readLoop(msdata,goodsList);
	}
}
}
