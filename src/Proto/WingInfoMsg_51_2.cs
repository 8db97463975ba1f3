/*
 * Decodes the detailed wing state: the level and the charge stage as single bytes, then eight
 * lists that mix plain unsigned 32-bit values, key-value pairs and PWingCongeal records. Every
 * field is read strictly in sequence, so each list reader must stop exactly where the next list
 * begins.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
namespace Proto
{
	public class WingInfoMsg_51_2
	{
		/// <summary>
		/// 战翼当前等级
		/// </summary>
		public byte level;
		/// <summary>
		/// 战翼充能 期
		/// </summary>
		public byte congealLvl;
		/// <summary>
		/// 增加的基础属性
		/// </summary>
		public List<uint> growAdd=new List<uint>();
		/// <summary>
		/// 翅膀本体提供的属性增加量
		/// </summary>
		public List<PCustomDataType.PKeyValue> awakeAdd=new List<PCustomDataType.PKeyValue>();
		/// <summary>
		/// 增加的进化属性
		/// </summary>
		public List<PCustomDataType.PKeyValue> changeAdd=new List<PCustomDataType.PKeyValue>();
		/// <summary>
		/// 本体属性列表
		/// </summary>
		public List<PCustomDataType.PKeyValue> growList=new List<PCustomDataType.PKeyValue>();
		/// <summary>
		/// 进化属性列表
		/// </summary>
		public List<uint> changeList=new List<uint>();
		/// <summary>
		/// 突破基础加成
		/// </summary>
		public List<PCustomDataType.PKeyValue> awakeBlessList=new List<PCustomDataType.PKeyValue>();
		/// <summary>
		/// 参悟之后的增加属性
		/// </summary>
		public List<PCustomDataType.PKeyValue> growDelta=new List<PCustomDataType.PKeyValue>();
		/// <summary>
		/// 充能后的属性增加量
		/// </summary>
		public List<PCustomDataType.PWingCongeal> congeal=new List<PCustomDataType.PWingCongeal>();
	
		public WingInfoMsg_51_2(){
		}
		
		public static int getCode() {
			// WingFeedMsg_51_2 returns this same code but reads a boolean and an error code.
			return 13058;
		}
		
		public void read(MemoryStream msdata){
			level = proto_util.readUByte(msdata);
			congealLvl = proto_util.readUByte(msdata);
			proto_util.readLoopUInt(msdata,growAdd);
			PCustomDataType.PKeyValue.readLoop(msdata,awakeAdd);
			PCustomDataType.PKeyValue.readLoop(msdata,changeAdd);
			PCustomDataType.PKeyValue.readLoop(msdata,growList);
			// changeList is a plain uint list, unlike the key-value lists around it, and using the
			// wrong reader here would misalign every list after it.
			proto_util.readLoopUInt(msdata,changeList);
			PCustomDataType.PKeyValue.readLoop(msdata,awakeBlessList);
			PCustomDataType.PKeyValue.readLoop(msdata,growDelta);
			PCustomDataType.PWingCongeal.readLoop(msdata,congeal);
		}
	}
}
