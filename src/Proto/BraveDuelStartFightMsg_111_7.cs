/*
 * Holds one byte, time, taken from the stream by read; getCode returns 28423.
 */
using Proto;
using System.IO;

//::11107
namespace Proto{
public class BraveDuelStartFightMsg_111_7{

	public byte time;

	public BraveDuelStartFightMsg_111_7(){
	}
	public static int getCode(){
		return 28423;
	}
	public void read(MemoryStream msdata){
		time = proto_util.readUByte(msdata);
	}
}
}
