/*
 * Static encoders that append one or two byte fields to the caller's MemoryStream via proto_util,
 * in parameter order.
 */
using System.IO;

namespace Proto
{   
	public class Module_101
	{
	
		public Module_101()
		{
		
		}
	
		public static void write_101_1(MemoryStream msdata,byte type)
		{
			proto_util.writeUByte(msdata, type);
		}
		
	
		/// <summary>
		/// id is written before moneyType, so swapping the calls changes the encoded layout.
		/// </summary>
		public static void write_101_2(MemoryStream msdata,byte id,byte moneyType)
		{
			proto_util.writeUByte(msdata, id);
			proto_util.writeUByte(msdata, moneyType);
		}
		
	
		public static void write_101_3(MemoryStream msdata,byte moneyType)
		{
			proto_util.writeUByte(msdata, moneyType);
		}
		
	
		public static void write_101_4(MemoryStream msdata,byte moneyType)
		{
			proto_util.writeUByte(msdata, moneyType);
		}
		
	}
	
}
