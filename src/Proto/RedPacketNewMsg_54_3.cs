/*
 * Decodes the newest packet ids: read fills idList with unsigned 32-bit values through
 * readLoopUInt and reads nothing else.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
namespace Proto
{
	public class RedPacketNewMsg_54_3
	{
		/// <summary>
		/// 最新的红包Id列表
		/// </summary>
		public List<uint> idList=new List<uint>();
	
		public RedPacketNewMsg_54_3(){
		}
		
		public static int getCode() {
			return 13827;
		}
		
		public void read(MemoryStream msdata){
			proto_util.readLoopUInt(msdata,idList);
		}
	}
}
