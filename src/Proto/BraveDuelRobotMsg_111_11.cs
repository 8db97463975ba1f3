/*
 * The only content is a PRobot list, which PRobot.readLoop fills into the list created with the
 * instance.
 */
using System.Collections.Generic;
using Proto;
using System.IO;

//::111011
namespace Proto{
public class BraveDuelRobotMsg_111_11{

	public List<PCustomDataType.PRobot> list = new List<PCustomDataType.PRobot>();

	public BraveDuelRobotMsg_111_11(){
	}
	public static int getCode(){
		return 28427;
	}
	public void read(MemoryStream msdata){
		PCustomDataType.PRobot.readLoop(msdata,list);
	}
}
}
