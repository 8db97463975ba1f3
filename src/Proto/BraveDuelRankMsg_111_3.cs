/*
 * The rank message's whole payload is a PBraveDuelRank list, which PBraveDuelRank.readLoop fills
 * into the list created with the instance.
 */
using System.Collections.Generic;
using Proto;
using System.IO;

//::11103
namespace Proto{
public class BraveDuelRankMsg_111_3{

	public List<PCustomDataType.PBraveDuelRank> list = new List<PCustomDataType.PBraveDuelRank>();

	public BraveDuelRankMsg_111_3(){
	}
	public static int getCode(){
		return 28419;
	}
	public void read(MemoryStream msdata){
		PCustomDataType.PBraveDuelRank.readLoop(msdata,list);
	}
}
}
