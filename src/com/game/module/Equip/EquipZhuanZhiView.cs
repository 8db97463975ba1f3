/*
 * Panel for changing an equip's job. Its bag panel (SimpleBagView) lists only qualifying equips.
 * Picking one moves it into the equip slot and updates the item and gold cost labels. The action
 * button checks gold and items, then asks EquipZhuanZhiControl to change the equip. The reply
 * comes back through EquipZhuanZhiMode. The slot then shows the new goods and its tips open. Role
 * and goods updates keep the cost labels current while the panel is open.
 */
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using Com.Game.Module.Tips;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.Alchemy.SimpleBag;
using com.game.Public.Message;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.module.test;
using com.game.vo;
using UnityEngine;

namespace Com.Game.Module.Equip
{
    class EquipZhuanZhiView : BaseView<EquipZhuanZhiView>
    {
        private UILabel itemCount;
        private UILabel gold;
        private UILabel txtDesc;
        private UISprite costItemIcon;

        private UIToggle autoBuy;


        public Button btn;
        public Button rm;

        private ItemContainer equip;

        /// <summary>
        /// Null while nothing is selected. Cost labels and the action button use this to decide
        /// what to do.
        /// </summary>
        private PCustomDataType.PGoods curEquip; // 当前选择的装备

        /// <summary>
        /// Id to preselect when the panel opens. Clear resets it to 0.
        /// </summary>
        private uint openId; // 打开时选择的装备

        // 转职石
        private uint costGoodsId = 100092u;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }
        public override int panelID
        {
            get { return (int)PanelIdEnum.EquipZhuanZhi; }
        }
        /// <summary>
        /// Stores the id before base.OpenView, so HandleAfterOpenView can preselect it.
        /// </summary>
        public void OpenView(uint id = 0)
        {
            this.openId = id;
            base.OpenView();
        }

        protected override void Init()
        {
            itemCount = FindInChild<UILabel>("left/item/num");
            gold = FindInChild<UILabel>("left/gold/num");
            txtDesc = FindInChild<UILabel>("left/Label");
            this.autoBuy = this.FindInChild<UIToggle>("left/autoBuy");
            // The toggle is bound to EquipZhuanXiMode's AutoBuyItem. setUIByViewType hides it on
            // this panel.
            this.autoBuy.value = Singleton<EquipZhuanXiMode>.Instance.AutoBuyItem;
            this.autoBuy.onStateChange = b => Singleton<EquipZhuanXiMode>.Instance.AutoBuyItem = b;
            this.rm = this.FindInChild<Button>("left/rm");
            rm.onClick = onRemove;
            rm.SetActive(false);

            btn = FindInChild<Button>("left/btn");
            btn.onClick = onIdentify;
            equip = NGUITools.AddMissingComponent<ItemContainer>(FindChild("left/equip")).initContainer();
            costItemIcon = FindInChild<UISprite>("left/item/icon");
            costItemIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            costItemIcon.spriteName = string.Empty;
            FindInChild<Button>("btn_rules").onClick = delegate (GameObject e)
            {
                com.game.Public.Rules.RulesView.instance.ShowWindow(this.panelID);
            };
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<RoleMode>.Instance.dataUpdated += DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated;
            Singleton<EquipZhuanZhiMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<RoleMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<EquipZhuanZhiMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
            updateCallback = null;
        }
        
        /// <summary>
        /// Ignores replies that are not for the equip still selected. The slot switches to the
        /// returned goodsId under the same id and curEquip follows it. updateCallback runs at most
        /// once per reply, then is cleared.
        /// </summary>
        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (sender == Singleton<EquipZhuanZhiMode>.Instance && code == EquipZhuanZhiMode.UPDATE_ZHUANZHI_SUCC)
            {
                Proto.SmeltChangeJobMsg_14_36 succData = (Proto.SmeltChangeJobMsg_14_36)param;
                // The selection may have been removed while the request was pending; the reply is
                // then ignored.
                if (succData == null
                   || curEquip == null
                   || succData.id != curEquip.id)
                {
                    return;
                }

                equip.setGoods(succData.goodsId, succData.id);
                equip.updateGoodsSprite();
                curEquip = equip.GoodsInfo;
                Singleton<EquiptTipsView>.Instance.OpenViewByVo(equip.GoodsInfo);

                if (updateCallback != null)
                {
                    updateCallback();
                    updateCallback = null;
                }
            }
        }

        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<RoleMode>.Instance)
            {
                if (code == Singleton<RoleMode>.Instance.UPDATE_FORTUNE)
                {
                    updateGold();
                }
            }
            else if (sender == Singleton<GoodsMode>.Instance)
            {
                if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
                {
                    updateItemCount();
                }
            }
        }

        

        /// <summary>
        /// Cost shown white when affordable, else red. For example, a cost of 50 with 30 gold shows
        /// "50" in red. No selection shows a white "0".
        /// </summary>
        private void updateGold()
        {
            if (curEquip != null)
            {
                var a = Singleton<EquipZhuanZhiMode>.Instance.GetGoldCost(curEquip);
                if (a <= MeVo.instance.gold)
                {
                    gold.color = ColorConst.WHITE_COLOR;
                }
                else
                {
                    gold.color = ColorConst.RED_COLOR;
                }

                gold.text = a.ToString();
            }
            else
            {
                gold.text = "0";
                gold.color = ColorConst.WHITE_COLOR;
            }
        }

        /// <summary>
        /// Shows "owned/needed" for costGoodsId, red when owned is below needed; for example, "0/1"
        /// in red.
        /// </summary>
        private void updateItemCount()
        {
            if (curEquip != null)
            {
                var a = Singleton<EquipZhuanZhiMode>.Instance.GetItemCost(curEquip);
                int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(costGoodsId);
                itemCount.text = count + "/" + a;
                if (count >= a)
                {
                    itemCount.color = ColorConst.WHITE_COLOR;
                }
                else
                {
                    itemCount.color = ColorConst.RED_COLOR;
                }
            }
            else
            {
                itemCount.text = "0/0";
                itemCount.color = ColorConst.WHITE_COLOR;
            }
        }

        // 洗练
        private void onIdentify(GameObject go)
        {
            if (curEquip == null)
            {
                return;
            }

            // 灵符数量不足
            if (!GoodsConst.isGoldEnough((int)Singleton<EquipZhuanZhiMode>.Instance.GetGoldCost(curEquip)))
            {
                return;
            }

            // 判断额外洗练石数量
            int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(costGoodsId);
            var a = Singleton<EquipZhuanZhiMode>.Instance.GetItemCost(curEquip);
            if (a > count)
            {
					if (BaseDataMgr.instance.GetDataById<SysGuideProduct>(costGoodsId) != null)
					{
						// 跳转
						Singleton<GoodsGuideToGetView>.Instance.OpenTheView(costGoodsId);
					}	
					else
					{
						MessageManager.Show(LanguageManager.GetWord("EquipZhuanXiView_100"));
					}
                    return;
            }

            request();
        }

        /// <summary>
        /// The waiting view is opened with the button while the change request is pending.
        /// </summary>
        private void request()
        {
            Singleton<EquipZhuanZhiControl>.Instance.Change(GoodsConst.GetGoodsRepos(curEquip), curEquip.id);
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.DelayOpenView(btn);
        }

		private void onRemove(GameObject go)
		{
			clear();
			Singleton<SimpleBagView>.Instance.ReLoad();
		}

        /// <summary>
        /// The bag opens filtered by showRule and calls selectEquip1 on a pick. selectOpenId is
        /// passed as its after-open handler and also called here. It returns at once while the
        /// bag's CurList is null.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
			Singleton<SimpleBagView>.Instance.OpenView(gameObject.GetComponent<UIPanel>(), SimpleBagState.BAG, selectEquip1, showRule, handleAfterOpen:selectOpenId);
			
			clear();
            selectOpenId();
            setUIByViewType();

        }

        private void setUIByViewType()
        {
            btn.label.text = LanguageManager.GetWord("EquipZhuanZhiView_100");
            txtDesc.text = LanguageManager.GetWord("EquipZhuanZhiView_200");
            autoBuy.SetActive(false);
        }

        private void selectOpenId()
        {
            var l = Singleton<SimpleBagView>.Instance.CurList;
            if (l == null)
            {
                return;
            }

            foreach (var equip in l)
            {
                if (equip.id == openId)
                {
                    selectEquip(equip, true);
                    break;
                }
            }
        }

        protected override void HandleBeforeCloseView()
        {
            Singleton<SimpleBagView>.Instance.CloseView();
        }

        /// <summary>
        /// The picked goods is removed from the bag list and shown in the slot. Cost item, icon and
        /// labels are then recomputed for it.
        /// </summary>
        private void selectEquip(PCustomDataType.PGoods pGoods, bool isReload = false)
        {
            Singleton<SimpleBagView>.Instance.ReLoad(isReload);

            curEquip = pGoods;
            rm.SetActive(true);

            equip.setGoods(pGoods.goodsId, pGoods.id);
            equip.updateGoodsSprite();
            Singleton<SimpleBagView>.Instance.RemoveItem(pGoods);
            updateCostGoods();
        }


        private void selectEquip1(PCustomDataType.PGoods pGoods)
        {
            selectEquip(pGoods);
        }

        private void updateCostGoods()
        {
            costGoodsId = Singleton<EquipZhuanZhiMode>.Instance.GetGoodsCostId(curEquip);
            costItemIcon.spriteName = BaseDataMgr.instance.GetDataById<SysItemVo>(costGoodsId).icon.ToString();
            updateItemCount();
            updateGold();
        }

        /// <summary>
        /// Empties the slot, hides the remove button, and resets both labels to their no-selection
        /// values.
        /// </summary>
        private void clear()
        {
            equip.Clear();
            curEquip = null;
            rm.SetActive(false);

            updateItemCount();
            updateGold();
            Singleton<SimpleBagView>.Instance.ReLoad();
        }

        public override void Clear()
        {
            openId = 0;
        }

        /// <summary>
        /// Bag filter: an equip must pass CanZhuanZhi and also have config type 1.
        /// </summary>
        private bool showRule(PCustomDataType.PGoods goods)
        {
			if (!goods.CanZhuanZhi())
			{
				return false;
			}

            SysEquipVo sysEquipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(goods.goodsId);
			if(sysEquipVo.type == 1)
			{
				return true;
			}

			return false; 
        }
    }
}
