/*
 * Reads a ushort code and a byte type, then fills reward with PGift entries. The list is read
 * last, after both fixed fields.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
 //协议描述：抽奖或返回
 
public class ChoujiangDoMsg_33_2
{
	public ushort code;
	public byte type;
	public List<PGift> reward = new List<PGift>();
	public ChoujiangDoMsg_33_2 ()
	{
	}
	public static int getCode()
	{
		return 8450;
	}	
	public void read(MemoryStream msdata)
	{
	  this.code = proto_util.readUShort(msdata);
	  this.type = proto_util.readUByte(msdata);
	  PGift.readLoop(msdata, reward); 
	}	
}
}
