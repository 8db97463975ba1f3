/*
 * Decodes a PGuildRiftRank list, the same layout as GuildRiftRankGuildMsg_113_4, with getCode
 * returning 28931, which is 113*256+3.
 */
using System.Collections.Generic;
using Proto;
using System.IO;

//::11303
namespace Proto{
public class GuildRiftRankSelfMsg_113_3{

	public List<PCustomDataType.PGuildRiftRank> list = new List<PCustomDataType.PGuildRiftRank>();

	public GuildRiftRankSelfMsg_113_3(){
	}
	public static int getCode(){
		return 28931;
	}
	public void read(MemoryStream msdata){
		PCustomDataType.PGuildRiftRank.readLoop(msdata,list);
	}
}
}
