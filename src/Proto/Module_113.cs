/*
 * Static encoders for 113 messages. Only write_113_7 appends a field, a single byte result, and
 * the other four leave the caller's MemoryStream unchanged.
 */
using System.IO;

namespace Proto
{   
	public class Module_113
	{
	
		public Module_113()
		{
		
		}
	
		public static void write_113_1(MemoryStream msdata)
		{
			
		}
		
	
		public static void write_113_2(MemoryStream msdata)
		{
			
		}
		
	
		public static void write_113_3(MemoryStream msdata)
		{
			
		}
		
	
		public static void write_113_4(MemoryStream msdata)
		{
			
		}
		
	
		public static void write_113_7(MemoryStream msdata,byte result)
		{
			proto_util.writeUByte(msdata, result);
		}
		
	}
	
}
