/*
 * Static encoders for 102 messages that append byte and ushort fields to the caller's MemoryStream
 * in parameter order. The methods that take only the stream leave it unchanged.
 */
using System.IO;

namespace Proto
{   
	public class Module_102
	{
	
		public Module_102()
		{
		
		}
	
		/// <summary>
		/// This message has no body, so nothing is appended to msdata.
		/// </summary>
		public static void write_102_2(MemoryStream msdata)
		{
			
		}
		
	
		/// <summary>
		/// Writes job, section and page in that order. write_102_12 writes the same first two
		/// fields.
		/// </summary>
		public static void write_102_3(MemoryStream msdata,byte job,byte section,byte page)
		{
			proto_util.writeUByte(msdata, job);
			proto_util.writeUByte(msdata, section);
			proto_util.writeUByte(msdata, page);
		}
		
	
		public static void write_102_4(MemoryStream msdata)
		{
			
		}
		
	
		public static void write_102_5(MemoryStream msdata)
		{
			
		}
		
	
		public static void write_102_8(MemoryStream msdata,byte opt)
		{
			proto_util.writeUByte(msdata, opt);
		}
		
	
		public static void write_102_10(MemoryStream msdata,byte iWin)
		{
			proto_util.writeUByte(msdata, iWin);
		}
		
	
		public static void write_102_12(MemoryStream msdata,byte job,byte section)
		{
			proto_util.writeUByte(msdata, job);
			proto_util.writeUByte(msdata, section);
		}
		
	
		/// <summary>
		/// Writes the same four leading byte fields as write_102_14, then betTimes as a ushort
		/// last. The two messages therefore share a common prefix.
		/// </summary>
		public static void write_102_13(MemoryStream msdata,byte job,byte section,byte type,byte index,ushort betTimes)
		{
			proto_util.writeUByte(msdata, job);
			proto_util.writeUByte(msdata, section);
			proto_util.writeUByte(msdata, type);
			proto_util.writeUByte(msdata, index);
			proto_util.writeUShort(msdata, betTimes);
		}
		
	
		public static void write_102_14(MemoryStream msdata,byte job,byte section,byte type,byte index)
		{
			proto_util.writeUByte(msdata, job);
			proto_util.writeUByte(msdata, section);
			proto_util.writeUByte(msdata, type);
			proto_util.writeUByte(msdata, index);
		}
		
	}
	
}
