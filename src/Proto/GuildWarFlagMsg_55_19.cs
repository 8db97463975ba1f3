/*
 * Decodes a single boolean with the same shape as GuildWarFlagMsg_55_15, but under a different
 * code.
 */
using UnityEngine;
using System.IO;
namespace Proto
{
	public class GuildWarFlagMsg_55_19
	{
		/// <summary>
		/// true判定终止false补充
		/// </summary>
		public bool flag;
	
		public GuildWarFlagMsg_55_19(){
		}
		
		public static int getCode() {
			return 14099;
		}
		
		public void read(MemoryStream msdata){
			flag = proto_util.readBool(msdata);
		}
	}
}
