/*
 * Decodes a PGuildRiftRank list, the same layout as GuildRiftRankSelfMsg_113_3; only getCode,
 * 28932, differs.
 */
using System.Collections.Generic;
using Proto;
using System.IO;

//::11304
namespace Proto{
public class GuildRiftRankGuildMsg_113_4{

	public List<PCustomDataType.PGuildRiftRank> list = new List<PCustomDataType.PGuildRiftRank>();

	public GuildRiftRankGuildMsg_113_4(){
	}
	public static int getCode(){
		return 28932;
	}
	public void read(MemoryStream msdata){
		PCustomDataType.PGuildRiftRank.readLoop(msdata,list);
	}
}
}
