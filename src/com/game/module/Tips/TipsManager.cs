/*
 * Wires UI containers to tips popups and opens the right popup for an item. Most registration
 * methods replace the container's press handler with one that opens a popup at the container's
 * world position on press and, under A_AutoRule, closes it on release. In the trump, power and
 * activity variants, a null data argument clears the handler instead. ShowGoodsTips and the
 * release branch of openTipsByGoodsId sort goods ids by category in a fixed order with equipment
 * first. openTrumpTips picks a TrumpTipsView overload from the runtime type of its data.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using UnityEngine;
using com.game.consts;
using Com.Game.Module.Tips;
using Assets.Scripts.com.game.module.Tips;
using com.game.module.Tips;
namespace Com.Game.Module.Tips
{
    public class TipsManager : com.game.module.test.Singleton<TipsManager>
    {
        public TipsManager() { }
        public void CloseAllTips()
        {
        }
		
		public void openTipsByMonsterId(uint monsterId,MonsterContainer monsterContainer, PopupRule popupRule, ViewLayer layerType = ViewLayer.TopUILabyer)
		{
			// A null container is logged and nothing is registered.
			if (null == monsterContainer)
			{
				Log.error(monsterContainer,"can not be null");
				return;
			}
			// Assigning replaces any earlier press handler, so registering the same container
			// again does not stack handlers.
			monsterContainer.onPress = (go,state) =>{
				if(state){
					MonsterTipsView.Instance.openViewByMonsterVo(monsterId, popupRule, monsterContainer.transform.position.x, monsterContainer.transform.position.y,layerType);
				}else if(popupRule == PopupRule.A_AutoRule){
					MonsterTipsView.Instance.CloseView();
				}
			};
		}

        private void OnEquiptTipsBtnClick(GameObject e)
        {
            // Clicks from objects without an item container or goods info are ignored.
            ItemContainer container = e.GetComponent<ItemContainer>();
            if (container== null || container.GoodsInfo == null)
                return;
            // Closing before reopening means each click rebuilds the popup from this container's
            // goods.
            EquiptTipsView.Instance.CloseView();
            EquiptTipsView.Instance.OpenViewByVo(container.GoodsInfo, container.equiptTipsState, PopupRule.A_AutoRule, e);
        }

        public void ShowGoodsTips(uint goodsId, ItemContainer itemContainer, PopupRule popupRule, object data = null)
        {
            float clickx = itemContainer.transform.position.x;
            float clicky = itemContainer.transform.position.y;
            // Category checks run in order and the first match wins. Equipment always opens with
            // no buttons under A_AutoRule, whatever popupRule was passed.
            if (GoodsConst.IsEquip(goodsId))
            {
                EquiptTipsView.Instance.OpenViewById(goodsId, EquiptTipsState.NoBtns, PopupRule.A_AutoRule, itemContainer.gameObject);
            }
            else if (GoodsConst.IsTrump(goodsId))
            {
                openTrumpTips(goodsId, itemContainer, popupRule);
            }
            else if (GoodsConst.IsPowerGoods(goodsId))
            {
                PowerTipsType type = PowerTipsType.Simple;
                PowerTipsView.Instance.openViewByPPower(goodsId, popupRule, clickx, clicky, type);
            }
            else if (GoodsConst.IsMedal(goodsId))
            {
                MedalTips.Instance.openViewByID(goodsId, popupRule, clickx, clicky, true);
            }
            else
            {
                // Other goods that carry star-soul entries open the star-soul popup and stop
                // there; everything else falls through to the generic goods popup.
                if (data != null && data is PCustomDataType.PGoods)
                {
                    PCustomDataType.PGoods pg = (PCustomDataType.PGoods)data;
                    if (pg.starSoul != null && pg.starSoul.Count > 0)
                    {
                        SoulStarTipsView.Instance.openViewByGoods(pg, clickx, clicky);
                        return;
                    }
                }
                GoodsTipsView.Instance.openViewByGoodsId(goodsId, popupRule, clickx, clicky, null, string.Empty);
            }
        }
        public void openTipsByGoodsId(uint goodsId, ItemContainer itemContainer, PopupRule popupRule = PopupRule.A_AutoRule, PCustomDataType.PGoods pgoods = null)
        {
            if (null == itemContainer)
            {
                Log.error(itemContainer, "can not be null");
                return;
            }
            // Removing first keeps repeated registration from adding the click handler twice, and
            // also drops it when this call switches the container to press mode.
            itemContainer.onClick -= OnEquiptTipsBtnClick;
            // Equipment in click mode uses only the click handler, so the press handler is
            // cleared.
            if (GoodsConst.IsEquip(goodsId) && itemContainer.equipTipsModeClick)
            {
                itemContainer.onClick += OnEquiptTipsBtnClick;
                itemContainer.onPress = null;
                return;
            }
            itemContainer.onPress = (go, state) =>
            {
                if (state)
                {
                    // On press the container itself decides whether to open a tip.
                    itemContainer.TryOpenTips();
                }
                else if (itemContainer.SetTipsClose() && popupRule == PopupRule.A_AutoRule)
                {
                    // Reached on release only when the container's SetTipsClose returns true and
                    // the rule is A_AutoRule. The category order mirrors ShowGoodsTips, with a
                    // star-soul check added before the generic goods popup.
                    if (GoodsConst.IsEquip(goodsId))
                    {
                        EquiptTipsView.Instance.CloseView();
                    }
                    else if (GoodsConst.IsTrump(goodsId))
                    {
                        TrumpTipsView.Instance.CloseView();
                    }
                    else if (GoodsConst.IsPowerGoods(goodsId))
                    {
                        PowerTipsView.Instance.CloseView();
                    }
                    else if (GoodsConst.IsMedal(goodsId))
                    {
                        MedalTips.Instance.CloseView();
                    }
                    else if (GoodsConst.isSoulStar(goodsId))
                    {
                        SoulStarTipsView.Instance.CloseView();
                    }
                    else
                    {
                        GoodsTipsView.Instance.CloseView();
                    }
                }
            };
        }
		
		public void regisetTipsByTrump(object data,UIWidgetContainer container, PopupRule popupRule = PopupRule.A_AutoRule){
			// When the container is a Button, the handler is stored through the Button type;
			// otherwise it goes through the base container.
			Button btn = container as Button;
			if (null == data){
				if (null != btn)
                    btn.onPress = null;
                else
                    container.onPress = null;
				return;
			}
			// Press opens the popup for whatever data was registered; release closes it only under
			// A_AutoRule.
			UIWidgetContainer.BoolDelegate func = (go,state) =>{
				if(state){//数据为int 则是现实为 图鉴中的信息 
					openTrumpTips(data,container,popupRule);
				}else if(popupRule == PopupRule.A_AutoRule){
					TrumpTipsView.Instance.CloseView();
				}
			};
			if (null != btn)
				btn.onPress = func;
			else
				container.onPress = func;
		}
		
		public void registTextTips(UIWidgetContainer wc,string text,PopupRule rule){
			// Unlike the other registrations, release always closes the text popup whatever rule
			// is passed, and the position comes from the pressed object.
			wc.onPress = (go,state) =>{
				if(state){
					Vector3 pos = go.transform.position;
					
					TextTipsView.Instance.openView(text, rule, pos.x, pos.y);
				}else {
					TextTipsView.Instance.CloseView();
				}
			};
		}

        /// <summary>
        /// Data types not listed here open nothing. Both int and uint ids open the popup by
        /// trump id.
        /// </summary>
        public void openTrumpTips(object data, UIWidgetContainer container, PopupRule popupRule)
        {
            if (data is int || data is uint)
            {
                // A boxed int must be unboxed as int before converting, because casting it
                // straight to uint throws; a negative int wraps, so -1 becomes 4294967295.
                uint trumpId = data is int ? (uint)(int)data : (uint)data;
                TrumpTipsView.Instance.openViewByTrumpId(trumpId, popupRule, container.transform.position.x, container.transform.position.y);
            }
            else if (data is PCustomDataType.PTrump)
            {
                TrumpTipsView.Instance.openViewByTrumpVo((PCustomDataType.PTrump)data, popupRule, container.transform.position.x, container.transform.position.y);
            }
            else if (data is TrumpVo)
            {
                TrumpTipsView.Instance.openViewByTrumpVo((TrumpVo)data, popupRule, container.transform.position.x, container.transform.position.y);
            }
            else if (data is Com.Game.Module.Trump.LingBaoGroupItemVO)
            {
                TrumpTipsView.Instance.openViewByTrumpVo((Com.Game.Module.Trump.LingBaoGroupItemVO)data, popupRule, container.transform.position.x, container.transform.position.y);
            }
            else if (data is PCustomDataType.PTrumpSetSnapshot)
            {
                TrumpTipsView.Instance.openViewByTrumpVo((PCustomDataType.PTrumpSetSnapshot)data, popupRule, container.transform.position.x, container.transform.position.y);
            }
        }

        /// <summary>
        /// Follows the same pattern as regisetTipsByTrump: null data clears the press handler,
        /// otherwise press opens the power popup of the given type and release closes it only under
        /// A_AutoRule.
        /// </summary>
        public void regisetTipsByPPower(PCustomDataType.PPower data, UIWidgetContainer container, PopupRule popupRule, PowerTipsType type)
        {
            Button btn = container as Button;
            if (null == data)
            {
                if (null != btn)
                    btn.onPress = null;
                else
                    container.onPress = null;
                return;
            }
            UIWidgetContainer.BoolDelegate func = (go, state) =>
            {
                if (state)
                {
                    PowerTipsView.Instance.openViewByPPower(data, popupRule, container.transform.position.x, container.transform.position.y, type);
                }
                else if (popupRule == PopupRule.A_AutoRule)
                {
                    PowerTipsView.Instance.CloseView();
                }
            };
            if (null != btn)
                btn.onPress = func;
            else
                container.onPress = func;
        }

        /// <summary>
        /// Uses click rather than press, so the activity popup opens on each click and nothing here
        /// closes it; null data clears the click handler.
        /// </summary>
        public void regiestActivityTips(SysDailyActivityVo data, UIWidgetContainer container) 
        {
            Button btn = container as Button;
            if (null == data)
            {
                if (null != btn)
                    btn.onClick = null;
                else
                    container.onClick = null;
                return;
            }
            UIWidgetContainer.VoidDelegate func = (go) =>
            {
                ActivityTipsView.Instance.openViewByVO(data, container.transform.position.x, container.transform.position.y);
            };
            if (null != btn)
                btn.onClick = func;
            else
                container.onClick = func;              
        }

    }
}
