/*
 * The only payload is a PMailNotice list, which PMailNotice.readLoop fills into list.
 */
using System.Collections.Generic;
using Proto;
using System.IO;

//::1209
namespace Proto{
public class MailNoticeInfoMsg_12_9{

	public List<PCustomDataType.PMailNotice> list = new List<PCustomDataType.PMailNotice>();

	public MailNoticeInfoMsg_12_9(){
	}
	public static int getCode(){
		return 3081;
	}
	public void read(MemoryStream msdata){
		PCustomDataType.PMailNotice.readLoop(msdata,list);
	}
}
}
