/*
 * Decodes a PStarWarTask list, the same layout as StarWarTaskMsg_112_2, but getCode returns 28675.
 */
using System.Collections.Generic;
using Proto;
using System.IO;

//::11203
namespace Proto{
public class StarWarTaskUpdateMsg_112_3{

	public List<PCustomDataType.PStarWarTask> list = new List<PCustomDataType.PStarWarTask>();

	public StarWarTaskUpdateMsg_112_3(){
	}
	public static int getCode(){
		return 28675;
	}
	public void read(MemoryStream msdata){
		PCustomDataType.PStarWarTask.readLoop(msdata,list);
	}
}
}
