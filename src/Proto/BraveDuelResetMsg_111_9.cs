/*
 * Message with no payload: read consumes nothing, so only getCode carries information.
 */
using Proto;
using System.IO;

//::11109
namespace Proto{
public class BraveDuelResetMsg_111_9{


	public BraveDuelResetMsg_111_9(){
	}
	public static int getCode(){
		return 28425;
	}
	public void read(MemoryStream msdata){
	}
}
}
