/*
 * Decodes a ushort code and two bytes, id and count, then a repeated list of PKeyValue pairs into
 * reward.
 */
namespace Proto
{
	using System.IO;
	using System.Collections.Generic;
	
	
	
	public class ResourceRobDrawMsg_80_2
	{
		public ushort code;
		public byte id;
		public byte count;
	
		/// <summary>
		/// Empty until read runs; PKeyValue.readLoop fills it only after code, id and count have
		/// been read.
		/// </summary>
		public List<PCustomDataType.PKeyValue> reward = new List<PCustomDataType.PKeyValue>();
	
		
		public ResourceRobDrawMsg_80_2()
		{
			
		}
		
		
		public static int getCode()
		{
			return 20482;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			
			id = proto_util.readUByte(msdata);
			
			count = proto_util.readUByte(msdata);
			
			PCustomDataType.PKeyValue.readLoop(msdata, reward);
		}

	}
}
