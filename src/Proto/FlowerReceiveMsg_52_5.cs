/*
 * Decodes a list of PFlowerRecv records, which read fills into list through PFlowerRecv.readLoop.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
namespace Proto
{
	public class FlowerReceiveMsg_52_5
	{

		/// <summary>
		/// 赠送记录
		/// </summary>
		public List<PCustomDataType.PFlowerRecv> list=new List<PCustomDataType.PFlowerRecv>();
	
		public FlowerReceiveMsg_52_5(){
		}
		
		public static int getCode() {
			// FlowerRecvMsgNumMsg_52_5 returns this same code but reads a single ushort instead.
			return 13317;
		}
		
		public void read(MemoryStream msdata){
			PCustomDataType.PFlowerRecv.readLoop(msdata,list);
		}
	}
}
