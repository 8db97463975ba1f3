/*
 * Decodes a single unsigned 16-bit record count; FlowerReceiveMsg_52_5 returns the same code with
 * a list body.
 */
using UnityEngine;
using System.IO;
namespace Proto
{
	public class FlowerRecvMsgNumMsg_52_5
	{
		/// <summary>
		/// 赠送记录条数
		/// </summary>
		public ushort num;
	
		public FlowerRecvMsgNumMsg_52_5(){
		}
		
		public static int getCode() {
			return 13317;
		}
		
		public void read(MemoryStream msdata){
			num = proto_util.readUShort(msdata);
		}
	}
}
