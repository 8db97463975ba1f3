/*
 * Carries no payload: read leaves the stream position untouched, and getCode returns 28428.
 */
using Proto;
using System.IO;

//::111012
namespace Proto{
public class BraveDuelTimeoutTipsMsg_111_12{


	public BraveDuelTimeoutTipsMsg_111_12(){
	}
	public static int getCode(){
		return 28428;
	}
	public void read(MemoryStream msdata){
	}
}
}
