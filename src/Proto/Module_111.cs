/*
 * Static encoders for 111 messages that append to the caller's MemoryStream. Six of the eight take
 * only the stream and write nothing.
 */
using System.IO;

namespace Proto
{   
	public class Module_111
	{
	
		public Module_111()
		{
		
		}
	
		public static void write_111_1(MemoryStream msdata)
		{
			
		}
		
	
		public static void write_111_2(MemoryStream msdata)
		{
			
		}
		
	
		public static void write_111_3(MemoryStream msdata)
		{
			
		}
		
	
		public static void write_111_4(MemoryStream msdata)
		{
			
		}
		
	
		public static void write_111_5(MemoryStream msdata)
		{
			
		}
		
	
		/// <summary>
		/// Writes three fields of different widths in order: result as a byte, hp as a ulong and mp
		/// as a uint.
		/// </summary>
		public static void write_111_8(MemoryStream msdata,byte result,ulong hp,uint mp)
		{
			proto_util.writeUByte(msdata, result);
			proto_util.writeULong(msdata, hp);
			proto_util.writeUInt(msdata, mp);
		}
		
	
		public static void write_111_9(MemoryStream msdata)
		{
			
		}
		
	
		public static void write_111_10(MemoryStream msdata,byte id)
		{
			proto_util.writeUByte(msdata, id);
		}
		
	}
	
}
