/*
 * Static encoders that append either a uint key/value pair or a string to the caller's
 * MemoryStream. write_11_1 appends nothing.
 */
using System.IO;

namespace Proto
{   
	public class Module_11
	{
	
		public Module_11()
		{
		
		}
	
		public static void write_11_1(MemoryStream msdata)
		{
			
		}
		
	
		public static void write_11_2(MemoryStream msdata,uint key,uint value)
		{
			proto_util.writeUInt(msdata, key);
			proto_util.writeUInt(msdata, value);
		}
		
	
		public static void write_11_4(MemoryStream msdata,string icon)
		{
			proto_util.writeString(msdata, icon);
		}
		
	}
	
}
