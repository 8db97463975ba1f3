/*
 * Holds the client-side training state. TrainList keeps pending training results per equipment id;
 * TrainControl fills it from server replies. Every change raises UPDATE_TRAIN_ATTR so the view can
 * redraw. Saving or upgrading an item drops its entry from the list, and an upgrade also writes
 * the new level into the equipped slot. The query methods read equipment and growth config from
 * BaseDataMgr to give attribute caps, costs, and whether every growth attribute has reached the
 * current level's limit.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Role;
using PCustomDataType;
using Proto;
using System.Collections.Generic;

/** 高级炼制 **/
namespace Assets.Scripts.com.game.module.Alchemy.Train
{
    internal class TrainMode : BaseMode<TrainMode>
    {
		/// <summary>
		/// This is the only event code this class raises, and TrainView redraws only on it.
		/// </summary>
		public const int UPDATE_TRAIN_ATTR = 1;
		/// <summary>
		/// The list is null until the first reply arrives, and TrainView uses that null to decide
		/// whether to request data. The first list received is adopted as-is; later lists are
		/// merged by id.
		/// </summary>
		public List<PTrainAttr> TrainList;
		public bool AutoBuyTips = true;
		/// <summary>
		/// Mirrors the auto-buy toggle in TrainView. When true, a material shortfall opens the
		/// auto-buy dialog instead of the item guide.
		/// </summary>
		public bool AutoBuyItem = false;
		
		public TrainMode()
		{}

		/** 装备属性 **/
		public void UpdateTrainAttr(List<PTrainAttr> list) {
			UpdateTrainInternal (list);
			DataUpdate (UPDATE_TRAIN_ATTR);
		}

		/** 开始炼制 **/
		public SmeltTrainMsg_14_56 TrainMsg;
		/// <summary>
		/// For an automatic run, SaveEquipTrain drops each returned item's entry, so only manual
		/// runs leave a result to save. TrainMsg keeps the whole last reply either way.
		/// </summary>
		public void UpdateTrain(SmeltTrainMsg_14_56 msg) {
			TrainMsg = msg;
			if (msg.autoTrain) {
				foreach (var pTrainAttr in msg.list) {
					SaveEquipTrain(pTrainAttr);
				}
			} else {
				UpdateTrainInternal (msg.list);
			}
			DataUpdate (UPDATE_TRAIN_ATTR);
		}
		
		/** 保存 **/
		public void UpdateTrainSave(uint id) {
			// Only the first entry with the id is handled. If nothing matches, no update event is
			// raised.
			for (int i = 0; i < TrainList.Count; i++) {
				if (TrainList [i].id == id) {
					SaveEquipTrain(TrainList [i]);
					DataUpdate (UPDATE_TRAIN_ATTR);
					break;
				}
			}
		}
		
		/** 汇合 **/
		public void UpdateTrainUpgrade(uint id,byte level) {
			// Both the equipment lookup and the slot lookup must succeed. Only then is the pending
			// entry dropped and the slot's trainLvl set to the new level; otherwise nothing
			// changes and no event fires.
			var equipPGoods = GoodsConst.GetEquipPGoodsInfoById (id);
			if (equipPGoods != null) {
				var equipPos = Singleton<RoleMode>.Instance.GetEquipPos(equipPGoods.pos);
				if(equipPos != null){
					RemoveTrainAttr(id);
					equipPos.trainLvl = level;
					DataUpdate (UPDATE_TRAIN_ATTR);
				}
			}
		}

		/** 保存装备属性 **/
		private void SaveEquipTrain(PTrainAttr trainAttr)
		{
			uint id = trainAttr.id;
			var curSelectEquip = GoodsConst.GetEquipPGoodsInfoById (id);
			if (curSelectEquip != null) {
				var equip = curSelectEquip.equip [0];
				RemoveTrainAttr (id);
			}
		}
		
		/** 炼制属性数据 **/
		private void UpdateTrainInternal(List<PTrainAttr> trainAttrs) {
			if (TrainList == null) {
				TrainList = trainAttrs;
			} else {
				foreach (PTrainAttr pTrainAttr in trainAttrs) {
					int i = 0;
					for (i = 0; i < TrainList.Count; i++) {
						if (TrainList [i].id == pTrainAttr.id) {
							TrainList [i] = pTrainAttr;
							break;
						}
					}
					// i only reaches Count when the inner loop found no match.
					if (i >= TrainList.Count) {
						TrainList.Add (pTrainAttr);
					}
				}
			}
		}
		
		/** 提升装备，移走炼制属性 **/
		private void RemoveTrainAttr(uint id) {
			// Removes only the first entry with this id.
			for(int i=0;i<TrainList.Count;i++){
				if(TrainList[i].id == id){
					TrainList.RemoveAt(i);
					break;
				}
			}
		}

		/** 查询装备属性 **/
		public PTrainAttr GetTrainAttr(uint id) {
			// Returns null when the list is not loaded yet or holds no entry for the id.
			PTrainAttr pTrainAttr = null;
			if (TrainList != null) {
				for (int i =0;i<TrainList.Count;i++) {
					if (TrainList [i].id == id) {
						pTrainAttr = TrainList [i];
						break;
					}
				}
			}
			return pTrainAttr;
		}
		
		/** 查询装备成品属性最大值 **/
		public uint GetBaseGrowAttr(uint goodsId,uint attr) {
			SysEquipVo equipVo = BaseDataMgr.instance.getEquipVo (goodsId);
            if (equipVo == null)
            {
                return 0;
            }
			for (int i=0;i<equipVo.grow_attr.Length;i++){
				if (equipVo.grow_attr[i][0] == attr) {
					return equipVo.grow_attr[i][1];
				}
			}
			return 0;
		}
		
		/** 查询当前装备等级材料消耗数量 **/
		public int GetTrainItemCost(PEquipPos equipPos) {
			// Index 1 of grow_cost is the material count for this training level; TrainView reads
			// index 0 as the item id.
			SysEquipmentGrowVo growVo = BaseDataMgr.instance.GetDataById<SysEquipmentGrowVo>(equipPos.trainLvl);
			return growVo.grow_cost[1];
		}
		
		/** 查询当前装备等级汇合消耗金币数量 **/
		public int GetUpCost(PEquipPos equipPos) {
			SysEquipmentGrowVo growVo = BaseDataMgr.instance.GetDataById<SysEquipmentGrowVo>(equipPos.trainLvl);
			return (int)growVo.lvl_up_cost;
		}
		
		/** 查找成长属性值 **/
		public uint GetGrowAttrValue(List<uint> trainAttr,int index) {
			// A null list or an index past its end gives 0, so untrained attributes count as zero.
			if (trainAttr==null || trainAttr.Count <= index) {
				return 0;
			}
			return trainAttr[index];
		}
		
		/** 是否能够汇合提升 **/
		public bool CheckCanUpgrade(PGoods curSelectEquip, PEquipPos equipPos) {
			SysEquipVo equipVo = BaseDataMgr.instance.getEquipVo (curSelectEquip.goodsId);
			SysEquipmentGrowVo growVo = BaseDataMgr.instance.GetDataById<SysEquipmentGrowVo>(equipPos.trainLvl);
			for (int i=0;i<equipVo.grow_attr.Length;i++){
			uint attrValue = Singleton<TrainMode>.Instance.GetGrowAttrValue (equipPos.trainAttr,i);
				if( attrValue < growVo.grow_limit){
					return false;
				}
			}
			return true;
		}
	}
}
