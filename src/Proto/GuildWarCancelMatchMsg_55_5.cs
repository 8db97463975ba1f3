/*
 * Decodes the reply to cancelling a match: a single unsigned 16-bit error code taken by read.
 */
using UnityEngine;
using System.IO;
namespace Proto
{
	public class GuildWarCancelMatchMsg_55_5
	{
		/// <summary>
		/// 错误码
		/// <para> 1.未进入匹配 </para>
		/// </summary>
		public ushort code;
	
		public GuildWarCancelMatchMsg_55_5(){
		}
		
		public static int getCode() {
			return 14085;
		}
		
		public void read(MemoryStream msdata){
			code = proto_util.readUShort(msdata);
		}
	}
}
