/*
 * The only content is a PPullObject list, which PPullObject.readLoop fills into the list created
 * with the instance.
 */
using System.Collections.Generic;
using Proto;
using System.IO;

//::13029
namespace Proto{
public class SkillPullToMySideMsg_13_29{

	public List<PCustomDataType.PPullObject> list = new List<PCustomDataType.PPullObject>();

	public SkillPullToMySideMsg_13_29(){
	}
	public static int getCode(){
		return 3357;
	}
	public void read(MemoryStream msdata){
		PCustomDataType.PPullObject.readLoop(msdata,list);
	}
}
}
