/*
 * Decodes main-screen system states as key-value pairs: read fills list through PKeyValue.readLoop
 * and reads nothing else.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
namespace Proto
{
	public class WingPresentWingStateMsg_51_7
	{

		/// <summary>
		/// 主界面系统状态
		/// </summary>
		public List<PCustomDataType.PKeyValue> list=new List<PCustomDataType.PKeyValue>();
	
		public WingPresentWingStateMsg_51_7(){
		}
		
		public static int getCode() {
			return 13063;
		}
		
		public void read(MemoryStream msdata){
			PCustomDataType.PKeyValue.readLoop(msdata,list);
		}
	}
}
