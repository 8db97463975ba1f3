/*
 * Reads a ushort code and then a list of PKeyValue pairs into goods. The list comes after the
 * code.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
 //协议描述：祈福返回
 
public class GuildPrayMsg_31_40
{
	public ushort code;
	public List<PKeyValue> goods = new List<PKeyValue>();
	public GuildPrayMsg_31_40 ()
	{
	}
	public static int getCode()
	{
		return 7976;
	}	
	public void read(MemoryStream msdata)
	{
	  this.code = proto_util.readUShort(msdata);
	  PKeyValue.readLoop(msdata, goods); 
	}	
}
}
