/*
 * Keeps a queue of bag items that beat what the player wears, and drives the auto-equip prompt.
 * CheckBetterEquip(pgoods) filters by job, level and identification. It then compares goods_price
 * against queued candidates and the worn item in the same position. A winner is appended to
 * tipsEquipList, EquipPutOnView opens and a 5-second timer restarts. EquipPutOn equips the last
 * queued item, removes it and refreshes the view, which restarts the timer while items remain.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Com.Game.Module.Role;
using Com.Game.Module.Role.Equip;
using Com.Game.Module.Equip;
using com.game.consts;
using com.game.manager;
using com.game.data;
using com.game.vo;
using com.game.module.test;
using com.net.debug;

namespace com.game.module.Role.Equip
{
	/// <summary>
	/// 换装数据
	/// </summary>
	public class EquipPutOnMode : BaseMode<EquipPutOnMode>
	{
		/// <summary>
		/// Candidates shared with EquipPutOnView; the last entry is the one shown and equipped.
		/// </summary>
		public List<PCustomDataType.PGoods> tipsEquipList = new List<PCustomDataType.PGoods>();
		/// <summary>
		/// 检查更优的装备
		/// 冲突的隐藏显示，最优的显示，更差的不添加
		/// </summary>
		/// <param name="pgoods">Pgoods.</param>
		public void CheckBetterEquip(PCustomDataType.PGoods pgoods)
		{
			SysEquipVo _voThis = BaseDataMgr.instance.GetDataById<SysEquipVo>(pgoods.goodsId);
			//英雄和等级不符合不显示
			if (_voThis.job != MeVo.instance.job || _voThis.lvl > MeVo.instance.Level)
			{
				return;
			}
			//待鉴定的装备不添加到可穿戴
			if (pgoods.CanIdentify() && !IdentifyPGoods.IsIdentify (pgoods))
			{
				return;
			}

			for (int i = 0; i < tipsEquipList.Count; ++i)
			{

				// compare is 1 when better in the same position, 0 when equal, -1 when worse and
				// -2 for a different position, which moves on to the next candidate.
				int compare = ABetterThanB (pgoods, tipsEquipList[i]);

				//A>B C=B 直接添加 移除B
				if (compare > 0)
				{
					// A better item replaces the queued one for its position and goes to the end
					// of the list.
					tipsEquipList.RemoveAt(i);
					AddBetterEquip (pgoods);
					return;
				}
				//A<B  C=B 不做任何操作
				else if (compare == -1 || compare == 0)
				{
					return;
				}
			}
			//与身上装备对比
			PCustomDataType.PGoods onBody = RoleMode.instance.getEquipByPos ((byte)_voThis.pos,MeVo.instance.EquipSet);
			if (onBody == null || ABetterThanB (pgoods, onBody) > 0)
			{
				AddBetterEquip (pgoods);
			}
		}

		/// <summary>
		/// Returns true only when it opens the identify prompt. That needs level 10 or more, an
		/// item that can be identified and is not yet identified, a prompt not already open, and a
		/// default check box value of false.
		/// </summary>
		public bool CheckEquipIdentify(PCustomDataType.PGoods pgoods)
		{
			if (MeVo.instance.Level < 10)
			{
				return false;
			}
			if (!pgoods.CanIdentify() || IdentifyPGoods.IsIdentify (pgoods))
			{
				return false;
			}

			if (EquipIdentifyView.instance.IsOpened)
			{
				return false;
			}
			if(EquipIdentifyView.defultCkbValue)
			{
				return false;
			}
			//鉴定弹框
			EquipIdentifyView.instance.OpenView (pgoods);
			return true;

		}

		private void AddBetterEquip(PCustomDataType.PGoods pgoods)
		{
			tipsEquipList.Add (pgoods);
			EquipPutOnView.instance.OpenView ();
			DelayAutoEquip ();
		}

		//倒计时自动穿戴
		public void DelayAutoEquip()
		{
			RemoveAutoEquip ();
			// RemoveAutoEquip runs first, so each call restarts a single 5-second countdown to
			// EquipPutOn.
			vp_Timer.In(5f, EquipPutOn, null);
		}

		public void RemoveAutoEquip()
		{
			vp_Timer.CancelAll ("EquipPutOn");
		}

		public void EquipPutOn()
		{
			StatisLog.SendNewbieStep(10180);
			if (tipsEquipList.Count > 0)
			{
				// Equips the last queued item into the current set, drops it from the queue, and
				// calls OpenView so the next item is shown.
				PCustomDataType.PGoods equipPG = tipsEquipList[tipsEquipList.Count - 1];
				SysEquipVo _voThis = BaseDataMgr.instance.GetDataById<SysEquipVo>(equipPG.goodsId);
				Equip1Control.instance.requestTakeOnEquip (equipPG.id, GoodsMode.instance.GOODS_REPOS,
					MeVo.instance.EquipSet);
				tipsEquipList.Remove (equipPG);
				EquipPutOnView.instance.OpenView ();
			}
			else
			{
				// An empty queue closes the prompt.
				EquipPutOnView.instance.CloseView ();
			}
		}

		/// <summary>
		/// 检查身上穿的装备同背包里的装备是否差很多
		/// 如果差很多 找出背包里更好的装备进行提示
		/// </summary>
		public void CheckBetterEquip()
		{
			//等级大于30的时候，不再进行此提示
			if (MeVo.instance.Level > 30)
			{
				return;
			}
			//取背包装备列表
			List<PCustomDataType.PGoods> bagEquips = GoodsMode.instance.GetEquipListInBag ();
			// The bag list is walked backwards so RemoveAt never shifts entries not yet visited.
			// An entry is kept only when onBody is set and the bag item's price is higher;
			// otherwise it is removed.
			SysEquipVo _voThis;
			SysEquipVo onBody = null;
			//反向遍历
			for (int i = bagEquips.Count -1; i >= 0; i--) 
			{
				_voThis = BaseDataMgr.instance.GetDataById<SysEquipVo>(bagEquips[i].goodsId); 
				if (_voThis != null)
				{
					//英雄等级不限制，有差异就进行提示
					PCustomDataType.PGoods equipOnBody = RoleMode.instance.getEquipByPos ((byte)_voThis.pos, MeVo.instance.EquipSet);
					if (equipOnBody != null)
					{
						onBody = BaseDataMgr.instance.GetDataById<SysEquipVo>(equipOnBody.goodsId);
					}
					if (onBody != null && _voThis.goods_price > onBody.goods_price)
					{
						continue;
					}
				}
				bagEquips.RemoveAt (i);
			}
			
		}

		//1=A是B的替代品，装备好 0=无差异 -1=互相是对方的替代品 -2=不相干 -3=有不存在 -4=数据有问题
		private int ABetterThanB(PCustomDataType.PGoods a, PCustomDataType.PGoods b)
		{
			// Missing goods give -3, and different config positions give -2 before any price
			// comparison.
			if (a == null ||
			    b == null)
			{
				return -3;
			}
			SysEquipVo _vo1;
			SysEquipVo _vo2;
			_vo1 = BaseDataMgr.instance.GetDataById<SysEquipVo>(a.goodsId); ;
			_vo2 = BaseDataMgr.instance.GetDataById<SysEquipVo>(b.goodsId); ;

			if (_vo1.pos != _vo2.pos)
			{
				return -2;
			}
			if (_vo1 != null && _vo2 != null)
			{
				// Reduces the price difference to its sign. For example, 120 against 100 gives
				// 20/20 = 1, and 80 against 100 gives -20/20 = -1.
				int result = (_vo1.goods_price - _vo2.goods_price);
				return (result == 0) ? 0 : result / (Math.Abs (result));
			}
			
			return -4;
		}
	}

}
