/*
 * Decodes a ushort code and a uint price, then a repeated list of bytes into id through
 * proto_util.readLoopUByte.
 */
namespace Proto
{
	using System.IO;
	using System.Collections.Generic;
	
	
	
	public class DungeonRefreshExplorationMsg_8_31
	{
		public ushort code;
		public uint price;
	
		/// <summary>
		/// A list of byte values, filled by readLoopUByte and empty until read runs.
		/// </summary>
		public List<byte> id = new List<byte>();
	
		
		public DungeonRefreshExplorationMsg_8_31()
		{
			
		}
		
		
		public static int getCode()
		{
			return 2079;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			
			price = proto_util.readUInt(msdata);
			
			proto_util.readLoopUByte(msdata, id);
		}

	}
}
