/*
 * Decodes two bytes, id and then type; both are read with readUByte, so only their order separates
 * them.
 */
namespace Proto
{
	using System.IO;
	
	
	
	public class ResourceRobStopMsg_80_11
	{
		public byte id;
		public byte type;
	
	
		
		public ResourceRobStopMsg_80_11()
		{
			
		}
		
		
		public static int getCode()
		{
			return 20491;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
			id = proto_util.readUByte(msdata);
			
			type = proto_util.readUByte(msdata);
		}

	}
}
