/*
 * Static encoders for 109 messages that append byte and uint fields to the caller's MemoryStream
 * in parameter order. write_109_1 appends nothing.
 */
using System.IO;

namespace Proto
{   
	public class Module_109
	{
	
		public Module_109()
		{
		
		}
	
		public static void write_109_1(MemoryStream msdata)
		{
			
		}
		
	
		public static void write_109_2(MemoryStream msdata,byte x,byte y)
		{
			proto_util.writeUByte(msdata, x);
			proto_util.writeUByte(msdata, y);
		}
		
	
		/// <summary>
		/// pos is written as a byte and num as a uint, so any num up to uint.MaxValue passes
		/// unchanged to writeUInt.
		/// </summary>
		public static void write_109_6(MemoryStream msdata,byte pos,uint num)
		{
			proto_util.writeUByte(msdata, pos);
			proto_util.writeUInt(msdata, num);
		}
		
	
		public static void write_109_7(MemoryStream msdata,byte bagPos,byte x,byte y)
		{
			proto_util.writeUByte(msdata, bagPos);
			proto_util.writeUByte(msdata, x);
			proto_util.writeUByte(msdata, y);
		}
		
	
		public static void write_109_8(MemoryStream msdata,byte type)
		{
			proto_util.writeUByte(msdata, type);
		}
		
	}
	
}
