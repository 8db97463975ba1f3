/*
 * Decodes a PStarWarTask list filled by PStarWarTask.readLoop; getCode returns 28674, which is
 * 112*256+2.
 */
using System.Collections.Generic;
using Proto;
using System.IO;

//::11202
namespace Proto{
public class StarWarTaskMsg_112_2{

	public List<PCustomDataType.PStarWarTask> list = new List<PCustomDataType.PStarWarTask>();

	public StarWarTaskMsg_112_2(){
	}
	public static int getCode(){
		return 28674;
	}
	public void read(MemoryStream msdata){
		PCustomDataType.PStarWarTask.readLoop(msdata,list);
	}
}
}
