/*
 * Decodes a single unsigned 32-bit count from the stream, and read reads nothing else.
 */
using UnityEngine;
using System.IO;
namespace Proto
{
	public class FlowerRecvCountMsg_52_1
	{
		/// <summary>
		/// 收花数量
		/// </summary>
		public uint count;
	
		public FlowerRecvCountMsg_52_1(){
		}
		
		public static int getCode() {
			return 13313;
		}
		
		public void read(MemoryStream msdata){
			count = proto_util.readUInt(msdata);
		}
	}
}
