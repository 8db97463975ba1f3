/*
 * Decodes a PRobot list, the same layout as BraveDuelRobotMsg_111_11, but getCode returns 28934.
 */
using System.Collections.Generic;
using Proto;
using System.IO;

//::11306
namespace Proto{
public class GuildRiftEnemyMsg_113_6{

	public List<PCustomDataType.PRobot> list = new List<PCustomDataType.PRobot>();

	public GuildRiftEnemyMsg_113_6(){
	}
	public static int getCode(){
		return 28934;
	}
	public void read(MemoryStream msdata){
		PCustomDataType.PRobot.readLoop(msdata,list);
	}
}
}
