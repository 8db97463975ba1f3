/*
 * Decodes a message whose entire body is a sequence of PSysBuff records, which PSysBuff.readLoop
 * gathers into the list field.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
 //协议描述：系统buff状态
 
public class BuffSysBuffMsg_35_1
{
	public List<PSysBuff> list = new List<PSysBuff>();
	public BuffSysBuffMsg_35_1 ()
	{
	}
	public static int getCode()
	{
		return 8961;
	}	
	public void read(MemoryStream msdata)
	{
	  PSysBuff.readLoop(msdata, list); 
	}	
}
}
