/*
 * Decodes a single boolean from the stream that tells whether a flag is held.
 */
using UnityEngine;
using System.IO;
namespace Proto
{
	public class GuildWarFlagMsg_55_15
	{
		/// <summary>
		/// true有旗子false没有
		/// </summary>
		public bool flag;
	
		public GuildWarFlagMsg_55_15(){
		}
		
		public static int getCode() {
			return 14095;
		}
		
		public void read(MemoryStream msdata){
			flag = proto_util.readBool(msdata);
		}
	}
}
