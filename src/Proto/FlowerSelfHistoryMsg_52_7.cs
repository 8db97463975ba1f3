/*
 * Decodes the same PFlowerRecv record shape as FlowerReceiveMsg_52_5 under its own code: read
 * fills list through PFlowerRecv.readLoop and reads nothing else.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
namespace Proto
{
	public class FlowerSelfHistoryMsg_52_7
	{

		/// <summary>
		/// 获得的鲜花记录历史
		/// </summary>
		public List<PCustomDataType.PFlowerRecv> list=new List<PCustomDataType.PFlowerRecv>();
	
		public FlowerSelfHistoryMsg_52_7(){
		}
		
		public static int getCode() {
			return 13319;
		}
		
		public void read(MemoryStream msdata){
			PCustomDataType.PFlowerRecv.readLoop(msdata,list);
		}
	}
}
