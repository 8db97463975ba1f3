/*
 * Static encoders for 112 messages. write_112_4 and write_112_5 each append one byte taskId to the
 * caller's MemoryStream, and the rest append nothing.
 */
using System.IO;

namespace Proto
{   
	public class Module_112
	{
	
		public Module_112()
		{
		
		}
	
		public static void write_112_1(MemoryStream msdata)
		{
			
		}
		
	
		public static void write_112_2(MemoryStream msdata)
		{
			
		}
		
	
		public static void write_112_3(MemoryStream msdata)
		{
			
		}
		
	
		public static void write_112_4(MemoryStream msdata,byte taskId)
		{
			proto_util.writeUByte(msdata, taskId);
		}
		
	
		public static void write_112_5(MemoryStream msdata,byte taskId)
		{
			proto_util.writeUByte(msdata, taskId);
		}
		
	}
	
}
