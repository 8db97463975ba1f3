/*
 * Decodes the result of saving a wing growth delta, which is one unsigned 16-bit error code.
 */
using UnityEngine;
using System.IO;
namespace Proto
{
	public class WingSaveGrowDeltaMsg_51_8
	{
		/// <summary>
		/// 错误码
		/// </summary>
		public ushort code;
	
		public WingSaveGrowDeltaMsg_51_8(){
		}
		
		public static int getCode() {
			return 13064;
		}
		
		public void read(MemoryStream msdata){
			code = proto_util.readUShort(msdata);
		}
	}
}
