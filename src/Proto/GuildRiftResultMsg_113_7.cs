/*
 * Decodes two byte counters, num and max, then a uint score, and last the PKeyValue reward list.
 * The list is read only after all the scalars.
 */
using System.Collections.Generic;
using Proto;
using System.IO;

//::11307
namespace Proto{
public class GuildRiftResultMsg_113_7{

	public byte num;
	public byte max;
	public uint score;
	public List<PCustomDataType.PKeyValue> reward = new List<PCustomDataType.PKeyValue>();

	public GuildRiftResultMsg_113_7(){
	}
	public static int getCode(){
		return 28935;
	}
	public void read(MemoryStream msdata){
		num = proto_util.readUByte(msdata);
		max = proto_util.readUByte(msdata);
		score = proto_util.readUInt(msdata);
		PCustomDataType.PKeyValue.readLoop(msdata,reward);
	}
}
}
