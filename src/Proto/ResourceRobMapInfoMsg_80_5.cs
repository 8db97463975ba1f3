/*
 * Decodes a byte id followed by a uint mapid; the byte must be read first for mapid to line up.
 */
namespace Proto
{
	using System.IO;
	
	
	
	public class ResourceRobMapInfoMsg_80_5
	{
		public byte id;
		public uint mapid;
	
	
		
		public ResourceRobMapInfoMsg_80_5()
		{
			
		}
		
		
		public static int getCode()
		{
			return 20485;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
			id = proto_util.readUByte(msdata);
			
			mapid = proto_util.readUInt(msdata);
		}

	}
}
