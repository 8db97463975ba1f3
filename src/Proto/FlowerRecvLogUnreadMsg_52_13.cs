/*
 * Decodes one byte, 0 or 1 per its field comment, telling whether unread records exist.
 */
using UnityEngine;
using System.IO;
namespace Proto
{
	public class FlowerRecvLogUnreadMsg_52_13
	{
		/// <summary>
		/// 当前是否有未读送花记录（0无,1有）
		/// </summary>
		public byte state;
	
		public FlowerRecvLogUnreadMsg_52_13(){
		}
		
		public static int getCode() {
			return 13325;
		}
		
		public void read(MemoryStream msdata){
			state = proto_util.readUByte(msdata);
		}
	}
}
