/*
 * Static encoders for 114 messages that append fields to the caller's MemoryStream in parameter
 * order. write_114_1 appends nothing.
 */
using System.IO;

namespace Proto
{   
	public class Module_114
	{
	
		public Module_114()
		{
		
		}
	
		public static void write_114_1(MemoryStream msdata)
		{
			
		}
		
	
		public static void write_114_2(MemoryStream msdata,byte type)
		{
			proto_util.writeUByte(msdata, type);
		}
		
	
		/// <summary>
		/// opt is written last, after the two uints.
		/// </summary>
		public static void write_114_5(MemoryStream msdata,uint id,uint remain,byte opt)
		{
			proto_util.writeUInt(msdata, id);
			proto_util.writeUInt(msdata, remain);
			proto_util.writeUByte(msdata, opt);
		}
		
	}
	
}
