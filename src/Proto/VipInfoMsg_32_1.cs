/*
 * Decodes a byte vip, a uint exp, and then a run of bytes into lvl through
 * proto_util.readLoopUByte.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
 //协议描述：返回vip信息
 
public class VipInfoMsg_32_1
{
	public byte vip;
	public uint exp;
	/// <summary>
	/// 已经购买了vip几级的礼包
	/// </summary>
	public List<byte> lvl = new List<byte>();
	public VipInfoMsg_32_1 ()
	{
	}
	public static int getCode()
	{
		return 8193;
	}	
	public void read(MemoryStream msdata)
	{
	  this.vip = proto_util.readUByte(msdata);
	  this.exp = proto_util.readUInt(msdata);
	  proto_util.readLoopUByte(msdata, lvl);
	}	
}
}
