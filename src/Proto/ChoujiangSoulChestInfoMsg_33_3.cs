/*
 * Reads two uints, todayId and weekHot, then a run of uints into todayHot through
 * proto_util.readLoopUInt. The repeated part comes last.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
 //协议描述：魂匣信息
 
public class ChoujiangSoulChestInfoMsg_33_3
{
	public uint todayId;
	public uint weekHot;
	public List<uint> todayHot = new List<uint>();
	public ChoujiangSoulChestInfoMsg_33_3 ()
	{
	}
	public static int getCode()
	{
		return 8451;
	}	
	public void read(MemoryStream msdata)
	{
	  this.todayId = proto_util.readUInt(msdata);
	  this.weekHot = proto_util.readUInt(msdata);
	  proto_util.readLoopUInt(msdata, todayHot);
	}	
}
}
