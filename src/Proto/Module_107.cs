/*
 * Static encoders for 107 messages that append byte fields to the caller's MemoryStream. Four of
 * the six methods take only the stream and append nothing.
 */
using System.IO;

namespace Proto
{   
	public class Module_107
	{
	
		public Module_107()
		{
		
		}
	
		public static void write_107_1(MemoryStream msdata)
		{
			
		}
		
	
		public static void write_107_2(MemoryStream msdata)
		{
			
		}
		
	
		public static void write_107_3(MemoryStream msdata)
		{
			
		}
		
	
		public static void write_107_4(MemoryStream msdata)
		{
			
		}
		
	
		public static void write_107_5(MemoryStream msdata,byte dir)
		{
			proto_util.writeUByte(msdata, dir);
		}
		
	
		/// <summary>
		/// type is written before index in the stream.
		/// </summary>
		public static void write_107_6(MemoryStream msdata,byte type,byte index)
		{
			proto_util.writeUByte(msdata, type);
			proto_util.writeUByte(msdata, index);
		}
		
	}
	
}
