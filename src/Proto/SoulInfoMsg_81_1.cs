/*
 * Decodes a bool isUpdate through readBool, then a byte repos, then a repeated list of PSoul
 * entries into list, strictly in that order; the list is created empty at construction.
 */
namespace Proto
{
	using System.IO;
	using System.Collections.Generic;
	
	
	
	public class SoulInfoMsg_81_1
	{
		public bool isUpdate;
		public byte repos;
	
		public List<PCustomDataType.PSoul> list = new List<PCustomDataType.PSoul>();
	
		
		public SoulInfoMsg_81_1()
		{
			
		}
		
		
		public static int getCode()
		{
			return 20737;
		}
		
		
		
		public void read( MemoryStream msdata)
		{
			isUpdate = proto_util.readBool(msdata);
			
			repos = proto_util.readUByte(msdata);
			
			PCustomDataType.PSoul.readLoop(msdata, list);
		}

	}
}
