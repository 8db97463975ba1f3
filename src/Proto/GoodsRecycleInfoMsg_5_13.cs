/*
 * Decodes recycle pricing: read takes the price as an unsigned 32-bit value, then fills list with
 * PRecycleItem entries.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
namespace Proto
{
	public class GoodsRecycleInfoMsg_5_13
	{
		/// <summary>
		/// 物品回收价格
		/// </summary>
		public uint price;
		/// <summary>
		/// 物品回收价格列表
		/// </summary>
		public List<PCustomDataType.PRecycleItem> list=new List<PCustomDataType.PRecycleItem>();
	
		public GoodsRecycleInfoMsg_5_13(){
		}
		
		public static int getCode() {
			return 1293;
		}
		
		public void read(MemoryStream msdata){
			price = proto_util.readUInt(msdata);
			// The list follows the price on the wire, so swapping these two reads would misparse
			// both.
			PCustomDataType.PRecycleItem.readLoop(msdata,list);
		}
	}
}
