/*
 * Decodes the remaining entry count as a single byte, so it can range only from 0 to 255.
 */
using UnityEngine;
using System.IO;
namespace Proto
{
	public class GuildWarEnterNumMsg_55_13
	{
		/// <summary>
		/// 进入剩余次数
		/// </summary>
		public byte num;
	
		public GuildWarEnterNumMsg_55_13(){
		}
		
		public static int getCode() {
			return 14093;
		}
		
		public void read(MemoryStream msdata){
			num = proto_util.readUByte(msdata);
		}
	}
}
