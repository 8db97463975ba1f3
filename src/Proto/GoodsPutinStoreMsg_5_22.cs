/*
 * Decodes the result of putting goods into the store: read takes one unsigned 16-bit error code,
 * and the message carries no other data.
 */
using UnityEngine;
using System.IO;
namespace Proto
{
	public class GoodsPutinStoreMsg_5_22
	{
		/// <summary>
		/// 错误码
		/// <para> 1.即将超过背包限制 </para>
		/// </summary>
		public ushort code;
	
		public GoodsPutinStoreMsg_5_22(){
		}
		
		public static int getCode() {
			return 1302;
		}
		
		public void read(MemoryStream msdata){
			code = proto_util.readUShort(msdata);
		}
	}
}
