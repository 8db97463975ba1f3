/*
 * Static encoders that append a ushort id and further fields to the caller's MemoryStream.
 * write_106_1 appends nothing.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{   
	public class Module_106
	{
	
		public Module_106()
		{
		
		}
	
		public static void write_106_1(MemoryStream msdata)
		{
			
		}
		
	
		/// <summary>
		/// The list goes last, after the ushort id and the byte pointId, through writeLoopUInt.
		/// write_106_4 shares the same two leading fields but ends with a bool.
		/// </summary>
		public static void write_106_2(MemoryStream msdata,ushort id,byte pointId,List<uint> autoBuyGoodsList)
		{
			proto_util.writeUShort(msdata, id);
			proto_util.writeUByte(msdata, pointId);
			proto_util.writeLoopUInt(msdata, autoBuyGoodsList);
		}
		
	
		public static void write_106_3(MemoryStream msdata,ushort id)
		{
			proto_util.writeUShort(msdata, id);
		}
		
	
		public static void write_106_4(MemoryStream msdata,ushort id,byte pointId,bool autoBuy)
		{
			proto_util.writeUShort(msdata, id);
			proto_util.writeUByte(msdata, pointId);
			proto_util.writeBool(msdata, autoBuy);
		}
		
	}
	
}
