/*
 * Decodes a ushort code, a byte totalCount and then a PMailBasicInfo list. totalCount is read as
 * its own byte, and read does not compare it with the list's size.
 */
using System.Collections.Generic;
using Proto;
using System.IO;

//::1201
namespace Proto{
public class MailGetBoxListMsg_12_1{

	public ushort code;
	public byte totalCount;
	public List<PCustomDataType.PMailBasicInfo> mailList = new List<PCustomDataType.PMailBasicInfo>();

	public MailGetBoxListMsg_12_1(){
	}
	public static int getCode(){
		return 3073;
	}
	public void read(MemoryStream msdata){
		code = proto_util.readUShort(msdata);
		totalCount = proto_util.readUByte(msdata);
		PCustomDataType.PMailBasicInfo.readLoop(msdata,mailList);
	}
}
}
