/*
 * Decodes a body made only of PTrump records, which PTrump.readLoop places into rentList with no
 * leading fields.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
 //协议描述：自己的出租战龙
 
public class GuildSelfRentListMsg_31_26
{
	public List<PTrump> rentList = new List<PTrump>();
	public GuildSelfRentListMsg_31_26 ()
	{
	}
	public static int getCode()
	{
		return 7962;
	}	
	public void read(MemoryStream msdata)
	{
	  PTrump.readLoop(msdata, rentList); 
	}	
}
}
