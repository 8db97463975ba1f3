/*
 * No payload: read consumes nothing from the stream, and getCode returns 28678.
 */
using Proto;
using System.IO;

//::11206
namespace Proto{
public class StarWarBossBornMsg_112_6{


	public StarWarBossBornMsg_112_6(){
	}
	public static int getCode(){
		return 28678;
	}
	public void read(MemoryStream msdata){
	}
}
}
