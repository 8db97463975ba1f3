/*
 * Static encoders that append a uint mapId first, then any extra fields, to the caller's
 * MemoryStream via proto_util.
 */
using System.IO;

namespace Proto
{   
	public class Module_104
	{
	
		public Module_104()
		{
		
		}
	
		public static void write_104_1(MemoryStream msdata,uint mapId)
		{
			proto_util.writeUInt(msdata, mapId);
		}
		
	
		/// <summary>
		/// auctionPrice is written after mapId, and both are uint.
		/// </summary>
		public static void write_104_3(MemoryStream msdata,uint mapId,uint auctionPrice)
		{
			proto_util.writeUInt(msdata, mapId);
			proto_util.writeUInt(msdata, auctionPrice);
		}
		
	
		public static void write_104_8(MemoryStream msdata,uint mapId)
		{
			proto_util.writeUInt(msdata, mapId);
		}
		
	
		/// <summary>
		/// side follows mapId as a byte, written after the uint.
		/// </summary>
		public static void write_104_9(MemoryStream msdata,uint mapId,byte side)
		{
			proto_util.writeUInt(msdata, mapId);
			proto_util.writeUByte(msdata, side);
		}
		
	}
	
}
