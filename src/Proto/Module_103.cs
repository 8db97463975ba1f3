/*
 * Static encoders that append fields for 103 messages to a caller-supplied MemoryStream. Most take
 * only the stream and append nothing, while three write a single ulong or byte.
 */
using System.IO;

namespace Proto
{   
	public class Module_103
	{
	
		public Module_103()
		{
		
		}
	
		public static void write_103_1(MemoryStream msdata)
		{
			
		}
		
	
		public static void write_103_2(MemoryStream msdata)
		{
			
		}
		
	
		public static void write_103_3(MemoryStream msdata)
		{
			
		}
		
	
		public static void write_103_4(MemoryStream msdata)
		{
			
		}
		
	
		public static void write_103_5(MemoryStream msdata)
		{
			
		}
		
	
		/// <summary>
		/// id goes through writeULong, so the full 64-bit value is passed on. write_103_11 encodes
		/// its id the same way.
		/// </summary>
		public static void write_103_6(MemoryStream msdata,ulong id)
		{
			proto_util.writeULong(msdata, id);
		}
		
	
		public static void write_103_7(MemoryStream msdata,byte result)
		{
			proto_util.writeUByte(msdata, result);
		}
		
	
		public static void write_103_8(MemoryStream msdata)
		{
			
		}
		
	
		public static void write_103_9(MemoryStream msdata)
		{
			
		}
		
	
		public static void write_103_10(MemoryStream msdata)
		{
			
		}
		
	
		public static void write_103_11(MemoryStream msdata,ulong id)
		{
			proto_util.writeULong(msdata, id);
		}
		
	}
	
}
