/*
 * Static encoders that append request fields to a caller-supplied MemoryStream through proto_util,
 * one method per message number. Each method writes its fields in parameter order, and that is
 * their order in the stream. Methods that take only the stream write nothing.
 */
using System.IO;

namespace Proto
{   
	public class Module_100
	{
	
		public Module_100()
		{
		
		}
	
		public static void write_100_1(MemoryStream msdata)
		{
			
		}
		
	
		public static void write_100_2(MemoryStream msdata)
		{
			
		}
		
	
		/// <summary>
		/// Writes four byte fields in the order level, x, y, type. Reordering these calls changes
		/// the encoded layout.
		/// </summary>
		public static void write_100_3(MemoryStream msdata,byte level,byte x,byte y,byte type)
		{
			proto_util.writeUByte(msdata, level);
			proto_util.writeUByte(msdata, x);
			proto_util.writeUByte(msdata, y);
			proto_util.writeUByte(msdata, type);
		}
		
	
		public static void write_100_10(MemoryStream msdata)
		{
			
		}
		
	
		public static void write_100_11(MemoryStream msdata)
		{
			
		}
		
	
		public static void write_100_12(MemoryStream msdata,ushort num)
		{
			proto_util.writeUShort(msdata, num);
		}
		
	
		public static void write_100_13(MemoryStream msdata)
		{
			
		}
		
	}
	
}
