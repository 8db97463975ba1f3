/*
 * Decodes a wing's level as one byte, then two lists of unsigned 32-bit values: the added base
 * attributes and the current base attributes.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
namespace Proto
{
	public class WingInfoMsg_51_1
	{
		/// <summary>
		/// 战翼当前等级
		/// </summary>
		public byte level;
		/// <summary>
		/// 增加的基础属性
		/// </summary>
		public List<uint> growAdd=new List<uint>();
		/// <summary>
		/// 战翼当前基础属性
		/// </summary>
		public List<uint> growList=new List<uint>();
	
		public WingInfoMsg_51_1(){
		}
		
		public static int getCode() {
			// WingGetMsg_51_1 returns this same code with a different body.
			return 13057;
		}
		
		public void read(MemoryStream msdata){
			level = proto_util.readUByte(msdata);
			proto_util.readLoopUInt(msdata,growAdd);
			proto_util.readLoopUInt(msdata,growList);
		}
	}
}
