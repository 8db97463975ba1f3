/*
 * Decodes a single uint score; getCode returns 28933, equal to 113*256+5.
 */
using Proto;
using System.IO;

//::11305
namespace Proto{
public class GuildRiftScoreUpdateMsg_113_5{

	public uint score;

	public GuildRiftScoreUpdateMsg_113_5(){
	}
	public static int getCode(){
		return 28933;
	}
	public void read(MemoryStream msdata){
		score = proto_util.readUInt(msdata);
	}
}
}
