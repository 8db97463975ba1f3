/*
 * Decodes a bag-tidy result that holds only an unsigned 16-bit error code read from the stream.
 */
using UnityEngine;
using System.IO;
namespace Proto
{
	public class GoodsTidyMsg_5_17
	{
		/// <summary>
		/// 错误码
		/// <para> 1.整理中 </para>
		/// </summary>
		public ushort code;
	
		public GoodsTidyMsg_5_17(){
		}
		
		public static int getCode() {
			return 1297;
		}
		
		public void read(MemoryStream msdata){
			code = proto_util.readUShort(msdata);
		}
	}
}
