/*
 * Decodes a ushort code and then the PGift list reward. The list reader starts right after the
 * code.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
 //协议描述：魂匣返回
 
public class ChoujiangSoulChestMsg_33_4
{
	public ushort code;
	public List<PGift> reward = new List<PGift>();
	public ChoujiangSoulChestMsg_33_4 ()
	{
	}
	public static int getCode()
	{
		return 8452;
	}	
	public void read(MemoryStream msdata)
	{
	  this.code = proto_util.readUShort(msdata);
	  PGift.readLoop(msdata, reward); 
	}	
}
}
