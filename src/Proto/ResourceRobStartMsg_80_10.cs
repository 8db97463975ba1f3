/*
 * Decodes two bytes, id and type, then a ushort remainTime; the first two fields match the whole
 * layout of ResourceRobStopMsg_80_11.
 */
namespace Proto
{
	using System.IO;
	
	
	
	public class ResourceRobStartMsg_80_10
	{
		public byte id;
		public byte type;
		public ushort remainTime;
	
	
		
		public ResourceRobStartMsg_80_10()
		{
			
		}
		
		
		public static int getCode()
		{
			return 20490;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
			id = proto_util.readUByte(msdata);
			
			type = proto_util.readUByte(msdata);
			
			remainTime = proto_util.readUShort(msdata);
		}

	}
}
