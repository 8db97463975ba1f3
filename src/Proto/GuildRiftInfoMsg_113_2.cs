/*
 * Decodes three byte fields and then two uint scores. read takes them in declaration order, so any
 * new field must be inserted where the stream actually carries it.
 */
using Proto;
using System.IO;

//::11302
namespace Proto{
public class GuildRiftInfoMsg_113_2{

	public byte num;
	public byte max;
	public byte pos;
	public uint score;
	public uint guildScore;

	public GuildRiftInfoMsg_113_2(){
	}
	public static int getCode(){
		return 28930;
	}
	public void read(MemoryStream msdata){
		num = proto_util.readUByte(msdata);
		max = proto_util.readUByte(msdata);
		pos = proto_util.readUByte(msdata);
		score = proto_util.readUInt(msdata);
		guildScore = proto_util.readUInt(msdata);
	}
}
}
