/*
 * Decodes Tiangong object state as a list: read fills info through PTiangong.readLoop and reads no
 * other fields.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
namespace Proto
{
	public class TiangongInfoMsg_50_1
	{

		/// <summary>
		/// 天宫对象信息
		/// </summary>
		public List<PCustomDataType.PTiangong> info=new List<PCustomDataType.PTiangong>();
	
		public TiangongInfoMsg_50_1(){
		}
		
		public static int getCode() {
			return 12801;
		}
		
		public void read(MemoryStream msdata){
			PCustomDataType.PTiangong.readLoop(msdata,info);
		}
	}
}
