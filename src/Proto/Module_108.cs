/*
 * Static encoders that append fields, mostly built around a uint fsId, to the caller's
 * MemoryStream through proto_util in parameter order.
 */
using System.IO;

namespace Proto
{   
	public class Module_108
	{
	
		public Module_108()
		{
		
		}
	
		public static void write_108_1(MemoryStream msdata)
		{
			
		}
		
	
		public static void write_108_2(MemoryStream msdata,uint fsId)
		{
			proto_util.writeUInt(msdata, fsId);
		}
		
	
		/// <summary>
		/// Unlike write_108_2 and write_108_4, fsId is not first here: the opt byte comes before
		/// it.
		/// </summary>
		public static void write_108_3(MemoryStream msdata,byte opt,uint fsId)
		{
			proto_util.writeUByte(msdata, opt);
			proto_util.writeUInt(msdata, fsId);
		}
		
	
		public static void write_108_4(MemoryStream msdata,uint fsId,uint skillId,bool isAutoBuy)
		{
			proto_util.writeUInt(msdata, fsId);
			proto_util.writeUInt(msdata, skillId);
			proto_util.writeBool(msdata, isAutoBuy);
		}
		
	}
	
}
