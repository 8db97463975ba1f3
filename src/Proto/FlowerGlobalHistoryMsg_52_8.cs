/*
 * Decodes a list-only message. read hands the stream to PFlowerGlobal.readLoop, which fills list
 * with the records, and the message has no other fields.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
namespace Proto
{
	public class FlowerGlobalHistoryMsg_52_8
	{

		/// <summary>
		/// 记录列表
		/// </summary>
		public List<PCustomDataType.PFlowerGlobal> list=new List<PCustomDataType.PFlowerGlobal>();
	
		public FlowerGlobalHistoryMsg_52_8(){
		}
		
		public static int getCode() {
			return 13320;
		}
		
		public void read(MemoryStream msdata){
			PCustomDataType.PFlowerGlobal.readLoop(msdata,list);
		}
	}
}
