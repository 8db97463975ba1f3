/*
 * Static encoders for 105 messages that append fields to the caller's MemoryStream. List fields
 * are written through proto_util.writeLoopUInt.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{   
	public class Module_105
	{
	
		public Module_105()
		{
		
		}
	
		public static void write_105_1(MemoryStream msdata)
		{
			
		}
		
	
		public static void write_105_2(MemoryStream msdata)
		{
			
		}
		
	
		public static void write_105_3(MemoryStream msdata,byte section,byte page)
		{
			proto_util.writeUByte(msdata, section);
			proto_util.writeUByte(msdata, page);
		}
		
	
		public static void write_105_4(MemoryStream msdata)
		{
			
		}
		
	
		public static void write_105_5(MemoryStream msdata)
		{
			
		}
		
	
		/// <summary>
		/// The whole petArray is handed to writeLoopUInt, which encodes the list. This method
		/// writes no count of its own.
		/// </summary>
		public static void write_105_7(MemoryStream msdata,List<uint> petArray)
		{
			proto_util.writeLoopUInt(msdata, petArray);
		}
		
	}
	
}
