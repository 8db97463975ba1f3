/*
 * Drives the mark screen for one selected piece of equipment: nine hole slots showing embedded
 * marks, a summon panel with its cost, a recycle panel for a rolled mark that is not yet embedded,
 * and an upgrade popup for a single hole. Opening the view sends request13 and hides the panel
 * behind a waiting view until MarkMode raises UPDATE_CODE_13, whose handler redraws everything
 * from RoleMode and MarkMode data. User actions mostly just send MarkControl requests, and redraws
 * happen in DataUpdated when MarkMode reports back. The selected equipment id comes from
 * SimpleEquipList and is shared by every request and lookup. Auto mode, switched on by SetAuto,
 * makes Update send a repeated summon request every half second until the selection changes, the
 * stop button is pressed or MarkMode raises UPDATE_AUTO_STOP.
 */
using UnityEngine;
using com.game;
using com.game.utils;
using com.game.manager;
using com.game.module.effect;
using com.game.module.test;
using com.game.data;
using Com.Game.Module.Role;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.vo;
using Com.Game.Module.Waiting;
using com.game.module.Bag;
using Assets.Scripts.com.game.module.Role.Equip;
using Assets.Scripts.com.game.consts;
using com.game.consts;

namespace Assets.Scripts.com.game.module.Alchemy.Polish
{
    public class MarkView : BaseView<Assets.Scripts.com.game.module.Alchemy.Polish.MarkView>
    {
        private GameObject summonGo;
        private GameObject recycleGo;

        private GameObject alertGo;
        private UILabel txtWakan;
        private UILabel txtEquipName;
        /// <summary>
        /// Hole slots indexed 0 to 8 for holes 1 to 9; each slot's GameObject name is its 1-based
        /// hole number, which the click handlers parse back into an index.
        /// </summary>
        private GameObject[] holeGoList;
        private GameObject useItemGo;
        private GameObject useDiamGo;
        private ItemContainer equipIcon;

        private UILabel txtEquipdesc;
        private UILabel txtItem;
        private UILabel txtDiam;
        private UILabel txtLeftCount;
        private ItemContainer ic;
        public Button btnSummon;
        public Button btn_summonAuto;

        private UILabel txtMarkName;
        private UILabel txtAttrBase;
        private UILabel txtAttrAdd;
        private UILabel txtMarkLvMax;
        private UILabel txtRecycleWakan;
        private Button btnRecycle;
        private Button btnStop;

        /// <summary>
        /// Equipment whose holes and marks are shown; read by every request, by setHole and by the
        /// auto check in Update.
        /// </summary>
        private uint curSelectEquipId = 0;
        /// <summary>
        /// Equipment id captured by SetAuto; Update stops auto mode once it no longer matches
        /// curSelectEquipId.
        /// </summary>
        private uint autoSelectEquipId = 0;
        /// <summary>
        /// Counters rebuilt by updateHoleList: awaken counts holes unlocked at the player's level,
        /// and embed counts unlocked holes that hold a mark.
        /// </summary>
        private byte awaken = 0;
        private byte embed = 0;
        /// <summary>
        /// 1-based hole chosen by the last upgrade click; showUpAlert and its button's request17
        /// use it, also when the popup is redrawn after an update.
        /// </summary>
        private byte upHoleIndex;
        public bool isAutoMark = false;//是否自动寻宝
        /// <summary>
        /// Seconds since the last auto request, with mtime as the interval. addtime keeps growing
        /// while auto is off, so the first Update after SetAuto usually fires at once.
        /// </summary>
        private float addtime;
        private float mtime = 0.5f;

        public override bool IsShowMoney { get { return true; } }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }

        public override string url
        {
            get { return "UI/Alchemy/Mark.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            this.FindInChild<Button>("btn_close").onClick = delegate(GameObject e)
            {
                this.CloseView();

            };

			UIGrid grid = this.FindInChild<UIGrid>("left/holeListPanel/holeList");
			// Exactly nine holes are handled; children named "1" to "9" are looked up, and any
			// missing one is cloned from the first under the same parent and renamed so byte.Parse
			// on its name gives its hole index.
			holeGoList = new GameObject[9];

			//动态加载孔的控件  
			for (int i = 0; i < holeGoList.Length; i++)
			{
				GameObject hole = this.FindChild("left/holeListPanel/holeList/" + (i + 1));
				if (hole == null)
				{
					holeGoList[i] = NGUITools.AddChild(holeGoList[0].transform.parent.gameObject, holeGoList[0]);
					holeGoList[i].name = (i + 1).ToString();
				}
				else
				{
					holeGoList[i] = hole;
				}

				Button btnUp = NGUITools.FindInChild<Button>(holeGoList[i], "btn_up");
				// Both buttons sit directly under the hole object, which is how the handlers
				// recover the hole index from go.transform.parent.name.
				btnUp.onClick = onBtnUpClick;
				Button btnReplace = NGUITools.FindInChild<Button>(holeGoList[i], "btn_replace");
				btnReplace.onClick = onBtnReplaceClick;
				holeGoList[i].SetActive(true);
			}

			// Lays out any clones added by the loop.
			grid.Reposition();
            
            alertGo = this.FindChild("alert");
            // Hidden until an upgrade click opens it through showUpAlert.
            alertGo.SetActive(false);
            Button btnAlertClose = NGUITools.FindInChild<Button>(alertGo, "btn_close");
            btnAlertClose.onClick = delegate (GameObject go1)
            {
                alertGo.SetActive(false);
            };

            txtWakan = this.FindInChild<UILabel>("middle/lingli/name");

            summonGo = this.FindChild("middle/summon");
            recycleGo = this.FindChild("middle/recycle");

            txtEquipName = this.FindInChild<UILabel>("middle/summon/equipName/name");

            useItemGo = NGUITools.FindChild(summonGo, "useItem");
            useDiamGo = NGUITools.FindChild(summonGo, "useDiam");
            equipIcon = NGUITools.FindChild(summonGo, "equip/icon").AddMissingComponent<ItemContainer>();
            equipIcon.initContainer();

            txtEquipdesc = NGUITools.FindInChild<UILabel>(summonGo, "equip/desc");
            txtItem = NGUITools.FindInChild<UILabel>(useItemGo, "txtitem");
            txtDiam = NGUITools.FindInChild<UILabel>(useDiamGo, "num");
            txtLeftCount = NGUITools.FindInChild<UILabel>(useDiamGo, "desc");

            ic = NGUITools.FindChild(useItemGo, "item").AddMissingComponent<ItemContainer>();
            ic.initContainer();
			// Item 100064 is the same id setEquipView counts in the bag; its name fills the item
			// cost label once here.
			SysItemVo sysitem =BaseDataMgr.instance.GetDataById<SysItemVo>(100064);
			txtItem.text = string.Format(LanguageManager.GetWord("MarkView_100"), sysitem.name);

            btnSummon = NGUITools.FindInChild<Button>(summonGo, "btn_summon");
            btnSummon.onClick = onBtnSummonClick;
            btn_summonAuto = NGUITools.FindInChild<Button>(summonGo,"btn_summonAuto");
            // The auto button opens the quality selection view instead of summoning directly.
            btn_summonAuto.onClick = selectMarkQuality;

            txtMarkName = NGUITools.FindInChild<UILabel>(recycleGo, "info/name");
            txtAttrBase = NGUITools.FindInChild<UILabel>(recycleGo, "info/baseAttr");
            txtAttrAdd = NGUITools.FindInChild<UILabel>(recycleGo, "info/maxLv");
            txtMarkLvMax = NGUITools.FindInChild<UILabel>(recycleGo, "info/attrAdd");
            txtRecycleWakan = NGUITools.FindInChild<UILabel>(recycleGo, "num");
            btnRecycle = NGUITools.FindInChild<Button>(recycleGo, "btn_recycle");
            btnRecycle.onClick = onBtnRecycleClick;
            btnStop = NGUITools.FindInChild<Button>(summonGo,"btn_stop");
            btnStop.onClick = stopAuto;

            // The equipment list is attached to this panel at a fixed offset and tagged for marks;
            // HandleBeforeCloseView closes it again, and its selection event feeds OnEquipChange.
            Singleton<SimpleEquipList>.Instance.OpenView(this.gameObject.GetComponent<UIPanel>(), new Vector3(319, -2, 0), SimpleEquipParentType.Mark);

        }

        protected override void HandleAfterOpenView()
        {
            Singleton<MarkControl>.Instance.request13(0);//请求打开界面时将所有孔打钩  

            // The view stays hidden behind the waiting view until the reply arrives as
            // UPDATE_CODE_13 in DataUpdated, which shows it again and draws the current equipment.
            this.gameObject.SetActive(false);
            Singleton<WaitingView>.Instance.OpenView();
            // The initial selection is copied before that reply arrives, so the redraw targets the
            // equipment already chosen in the list.
            curSelectEquipId = Singleton<SimpleEquipList>.Instance.curSelectId;
        }
        protected override void HandleBeforeCloseView()
        {
            Singleton<SimpleEquipList>.Instance.CloseView();
        }

        /// <summary>
        /// Subscriptions mirror CancelUpdateHandler exactly, so both events are removed when the
        /// view stops listening.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<MarkMode>.Instance.dataUpdated += DataUpdated;
            Singleton<SimpleEquipList>.Instance.EquipSelectHandler += OnEquipChange;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MarkMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<SimpleEquipList>.Instance.EquipSelectHandler -= OnEquipChange;

        }

        /// <summary>
        /// Dispatches on MarkMode update codes: UPDATE_CODE_18 refreshes only the wakan label,
        /// UPDATE_CODE_13 does the full redraw, and UPDATE_AUTO_STOP ends auto mode.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<MarkMode>.Instance)
            {
                if (code == Singleton<MarkMode>.Instance.UPDATE_CODE_18)
                    updateWakan();
                else if (code == Singleton<MarkMode>.Instance.UPDATE_CODE_13)
                {
                    gameObject.SetActive(true);
                    Singleton<WaitingView>.Instance.CloseView();

                    updateAll(Singleton<RoleMode>.Instance.getEquipById(curSelectEquipId));
                    // An open upgrade popup is rebuilt, so its level, cost and the values captured
                    // by its button match the new data.
                    if (alertGo.activeSelf)
                        showUpAlert();


                    //--------------------新手引导---------
                    if (updateCallback != null)
                    {
                        // Cleared after one call, so the guide callback runs only on the next full
                        // update.
                        updateCallback();
                        updateCallback = null;
                    }
                }
                else if (isAutoMark && code == Singleton<MarkMode>.Instance.UPDATE_AUTO_STOP)//到达最优品质或者灵力不足等原因
                {
                    isAutoMark = false;
                    setBtnChange(true);//显示所有孔蒙版钩钩
                    // Leaving auto mode picks the panel by whether a rolled mark is still pending
                    // for the equipment: recycle if one is, summon otherwise.
                    PCustomDataType.PEquipMark equipMark = Singleton<MarkMode>.Instance.getUnEmbedMarksById(curSelectEquipId);
                    summonGo.SetActive(equipMark == null);
                    recycleGo.SetActive(equipMark != null);
                }
            }
            // This check sits outside the sender test; during auto mode an UPDATE_CODE_14 update
            // with a positive RecycleSpirit shows that amount as a message.
            if(isAutoMark && code == Singleton<MarkMode>.Instance.UPDATE_CODE_14 && Singleton<MarkMode>.Instance.RecycleSpirit > 0)
            {
                MessageManager.Show(LanguageManager.GetWord("MarkView_2400") + Singleton<MarkMode>.Instance.RecycleSpirit, MessageManager.ShowType.NORMAL);
            }
        }
        private void OnEquipChange(PCustomDataType.PEquipPos equipPos,PCustomDataType.PGoods pGoods)
        {
            // Set before updateAll because setHole and showSummonMark read curSelectEquipId;
            // during auto mode the change also makes Update call stopAuto.
            curSelectEquipId = pGoods.id;
            
                updateAll(pGoods);

        }
        private void updateAll(PCustomDataType.PGoods goods)
        {
            // Null goods leaves every panel as it is.
            if (goods == null)
                return;

            updateWakan();
            showEquipDetails(goods); 
            showSummonMark();
        }
        private void showEquipDetails(PCustomDataType.PGoods pgoods)
        {
            PCustomDataType.PEquipPos equipPos = Singleton<RoleMode>.Instance.GetEquipPos(pgoods.pos);
            SysEquipVo equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(pgoods.goodsId);

            txtEquipName.text = ColorUtils.GetEquipColor(equipVo.color, equipVo.name + " +" + equipPos.stren);

			equipIcon.setGoods(pgoods.goodsId, pgoods.id, true);
			equipIcon.updateGoodsSprite();

            // updateHoleList recounts embed and awaken, so the description below must be formatted
            // after it; with 5 holes unlocked and 3 filled it shows embed 3 and awaken 5.
            updateHoleList(equipPos);
            txtEquipdesc.text = string.Format(LanguageManager.GetWord("MarkView_200"), embed, awaken);
        }

        private void updateWakan()
        {
            txtWakan.text = string.Format(LanguageManager.GetWord("MarkView_300"), Singleton<MarkMode>.Instance.wakan);

        }

        private void updateHoleList(PCustomDataType.PEquipPos equipPos)
        {
            // Reset is needed because setHole only increments these counters.
            awaken = 0;
            embed = 0;

            for (int i = 0; i < holeGoList.Length; i++)
                setHole(holeGoList[i],getEquipMarkByHoleIndex(equipPos,(byte)(i+1)), (byte)(i + 1));

        }

        /// <summary>
        /// Linear search for the mark whose pos equals the 1-based hole index; null means the hole
        /// is empty.
        /// </summary>
        private PCustomDataType.PMarks getEquipMarkByHoleIndex(PCustomDataType.PEquipPos equipPos,byte pos)
        {
            foreach (PCustomDataType.PMarks pMarks in equipPos.marks)
                if (pMarks.pos == pos)
                    return pMarks;
            return null;
        }
        //设置孔控件的显示
		private void setHole(GameObject go, PCustomDataType.PMarks pMarks = null, byte holeIndex=1)
        {
            // Draws one hole in one of three states: locked when its open level exceeds the
            // player's level, empty, or holding a mark with name, level and attribute.
            UILabel lab_name = NGUITools.FindInChild<UILabel>(go, "name");
            UILabel lab_attr = NGUITools.FindInChild<UILabel>(go, "attr");
            UILabel lab_status = NGUITools.FindInChild<UILabel>(go, "status");
            UILabel lab_up = NGUITools.FindInChild<UILabel>(go, "label_up");
            UILabel lab_replace = NGUITools.FindInChild<UILabel>(go, "label_replace");
            Button btn_up = NGUITools.FindInChild<Button>(go, "btn_up");
            Button btn_replace = NGUITools.FindInChild<Button>(go, "btn_replace");

            lab_up.text = ColorConst.Color2Text(LanguageManager.GetWord("MarkView_2200"));

            // The locked branch returns before the counters, so a locked hole counts as neither
            // awaken nor embed.
            if (Singleton<MarkMode>.Instance.getMarkOpenLv(holeIndex) > MeVo.instance.Level)//小于要求的等级
            {//显示为当前孔未开启
                NGUITools.SetActive(lab_name, false);
                NGUITools.SetActive(lab_attr, false);
                btn_replace.SetActive(false);
                NGUITools.SetActive(lab_replace, false);
                btn_up.SetActive(false);
                NGUITools.SetActive(lab_up, false);
                NGUITools.SetActive(lab_status, true);
                lab_status.text = string.Format(LanguageManager.GetWord("MarkView_400"),Singleton<MarkMode>.Instance.getMarkOpenLv(holeIndex));

                return;
            }

            awaken++;
            if (pMarks != null)
                embed++;

            btn_replace.SetActive(true);
            NGUITools.SetActive(lab_replace, true);
            btn_up.SetActive(true);
            NGUITools.SetActive(lab_up, true);

            // Replace is clickable only while a rolled, not yet embedded mark exists for this
            // equipment; onBtnReplaceClick relies on that.
            bool hasNewMarks = (Singleton<MarkMode>.Instance.getUnEmbedMarksById(curSelectEquipId) != null);
            btn_replace.isEnabled = hasNewMarks;

            NGUITools.SetActive(lab_status, pMarks == null);
            if (pMarks == null)
            {
                NGUITools.SetActive(lab_name, false);
                NGUITools.SetActive(lab_attr, false);
                NGUITools.SetActive(lab_status, true);
                lab_status.text = LanguageManager.GetWord("MarkView_500");
                lab_replace.text = ColorConst.Color2Text(LanguageManager.GetWord("MarkView_600"));

                // An empty hole has nothing to upgrade, so its up button is hidden; showUpAlert
                // therefore assumes its hole holds a mark.
                btn_up.SetActive(false);
                NGUITools.SetActive(lab_up ,false);
            }
            else
            {
                NGUITools.SetActive(lab_name, true);
                NGUITools.SetActive(lab_attr, true);
                NGUITools.SetActive(lab_status, false);
                lab_replace.text = ColorConst.Color2Text(LanguageManager.GetWord("MarkView_700"));

                SysMarkVo sysMarks = BaseDataMgr.instance.GetDataById<SysMarkVo>(pMarks.markId);
                // Quality indexes ColorUtils.ColorStrings to colour the level suffix, such as "
                // Lv.3/10", closed with [-].
                string color = ColorUtils.ColorStrings[(int)sysMarks.quality] + "{0}[-]";
                lab_name.text = Singleton<MarkMode>.Instance.getMarkNameWithColor(sysMarks) + string.Format(color, " Lv."+ pMarks.lvl + "/" + sysMarks.lvl_limit );

                // The value string parses to a base at index 0 and a per-level step at index 1;
                // the amount at level L is base + step*(L-1), so base 100, step 20 at level 3
                // gives 140.
                int[] attrValue = StringUtils.GetStringToInt(sysMarks.value);
                // Percent attributes go through GetAttrPercent after a uint cast; all others print
                // the raw integer.
                if (VoUtils.isPercentAttr((PropertyConst)sysMarks.attr))
                    lab_attr.text = VoUtils.GetRoleAttr(sysMarks.attr) + "：" + VoUtils.GetAttrPercent((uint)(attrValue[0] + attrValue[1] * (pMarks.lvl - 1)));
                else
                    lab_attr.text = VoUtils.GetRoleAttr(sysMarks.attr) + "：" + (attrValue[0] + attrValue[1] * (pMarks.lvl - 1));
            }
        }
        private void showSummonMark()
        {
            PCustomDataType.PEquipMark equipMark = Singleton<MarkMode>.Instance.getUnEmbedMarksById(curSelectEquipId);

            if(isAutoMark)//寻宝状态下说明有未镶嵌的
            {
                // The panels are not switched here; only the cost display refreshes.
                setEquipView();
            }
            else
            {
                summonGo.SetActive(equipMark == null);
                recycleGo.SetActive(equipMark != null);
                // No pending mark shows the summon cost and restores the summon buttons; otherwise
                // the pending mark's stats fill the recycle panel.
                if (equipMark == null)
                {
                    setEquipView();
                    setBtnChange(true);//显示所有孔蒙版钩钩
                }
                else
                {
                    SysMarkVo sysMark = BaseDataMgr.instance.GetDataById<SysMarkVo>(equipMark.markId);
                    setMarkView(sysMark);
                }
            }
        }

        private void setEquipView()
        {
            // Cost is shown in priority order: free attempts first, then the bag item if at least
            // one is held, then the price; remainTime fills the count text in both the free and
            // the paid case.
            int itemCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100064);//判断物品是否足够
            if (Singleton<MarkMode>.Instance.isMarkFree)//表示mark当天可以免费寻找
            {
                useItemGo.SetActive(false);
                useDiamGo.SetActive(true);
                txtDiam.text = "[279800]" + LanguageManager.GetWord("MarkView_800");
                txtLeftCount.text = string.Format(LanguageManager.GetWord("MarkView_900"),Singleton<MarkMode>.Instance.remainTime);
            }
            else if(itemCount > 0)
            {
                useItemGo.SetActive(true);
                useDiamGo.SetActive(false);
                ic.setGoods(100064, 0, true);
                ic.updateGoodsSprite();
                ic.setItemCount((uint)itemCount, true,false);
            }
            else
            {
                useItemGo.SetActive(false);
                useDiamGo.SetActive(true);
                txtDiam.text = Singleton<MarkMode>.Instance.price.ToString();
                txtLeftCount.text = string.Format(LanguageManager.GetWord("MarkView_1000"), Singleton<MarkMode>.Instance.remainTime);
            }
        }
        /// <summary>
        /// Fills the recycle panel from static mark data: name, base value and per-level step
        /// (split the same way as in setHole), level cap, and power shown as the recycle amount.
        /// </summary>
        private void setMarkView(SysMarkVo sysMark)
        {
            txtMarkName.text = Singleton<MarkMode>.Instance.getMarkNameWithColor(sysMark);
            int[] attrValue = StringUtils.GetStringToInt(sysMark.value);
            if (VoUtils.isPercentAttr((PropertyConst)sysMark.attr))
            {
                txtAttrBase.text = string.Format(LanguageManager.GetWord("MarkView_1100"), VoUtils.GetRoleAttr(sysMark.attr) + "+" + VoUtils.GetAttrPercent((uint)attrValue[0]));
                txtAttrAdd.text = string.Format(LanguageManager.GetWord("MarkView_1200"), VoUtils.GetAttrPercent((uint)attrValue[1]));
            }
            else
            {
                txtAttrBase.text = string.Format(LanguageManager.GetWord("MarkView_1100"), VoUtils.GetRoleAttr(sysMark.attr) + "+" + attrValue[0]);
                txtAttrAdd.text = string.Format(LanguageManager.GetWord("MarkView_1200"), attrValue[1]);
            }
            txtMarkLvMax.text = string.Format(LanguageManager.GetWord("MarkView_1300"), sysMark.lvl_limit);
            txtRecycleWakan.text = string.Format(LanguageManager.GetWord("MarkView_1400"), sysMark.power);
        }

        /// <summary>
        /// Ignored during auto mode; the hole index comes from the hole object's name set in Init.
        /// </summary>
        private void onBtnUpClick(GameObject go)
        {
            if (!isAutoMark)
            {
                upHoleIndex = byte.Parse(go.transform.parent.name);
                showUpAlert();
            }
        }

        /// <summary>
        /// An empty hole embeds the pending mark at once through request16; a filled hole first
        /// asks for confirmation, naming the mark in the hole and the pending one.
        /// </summary>
        private void onBtnReplaceClick(GameObject go)
        {
            if (!isAutoMark)
            {
                byte holeIndex = byte.Parse(go.transform.parent.name);
                PCustomDataType.PGoods pGoods = Singleton<RoleMode>.Instance.getEquipById(curSelectEquipId);
                PCustomDataType.PEquipPos equipPos = Singleton<RoleMode>.Instance.GetEquipPos(pGoods.pos);

                PCustomDataType.PMarks pMarks = getEquipMarkByHoleIndex(equipPos, holeIndex);
                if (pMarks == null)
                {
                    request16(holeIndex);
                }
                else
                {
                    // equipMark is expected to be present because setHole enables this button only
                    // while a pending mark exists.
                    PCustomDataType.PEquipMark equipMark = Singleton<MarkMode>.Instance.getUnEmbedMarksById(curSelectEquipId);
                    SysMarkVo newMark = BaseDataMgr.instance.GetDataById<SysMarkVo>(equipMark.markId);
                    SysMarkVo markIn = BaseDataMgr.instance.GetDataById<SysMarkVo>(pMarks.markId);
                    string tip = string.Format(LanguageManager.GetWord("MarkView_1500"), Singleton<MarkMode>.Instance.getMarkNameWithColor(markIn), Singleton<MarkMode>.Instance.getMarkNameWithColor(newMark));
                    ConfirmMgr.Instance.ShowOkCancelAlert(tip, "OK_CANCEL", () =>
                    {
                        request16(holeIndex);
                    });
                }

                setBtnChange(true);//显示所有孔蒙版钩钩
            }
        }

        private void request16(byte holeIndex)
        {
            Singleton<MarkControl>.Instance.request16(curSelectEquipId, holeIndex);
        }

        private void onBtnSummonClick(GameObject go)
        {
            // Sends a single summon for the selected equipment with 0 as its second argument; auto
            // mode sends its repeated request through ReqSmeltCallMarkTen instead.
            Singleton<MarkControl>.Instance.request14(curSelectEquipId, 0);
            Singleton<WaitingView>.Instance.DelayOpenView(btnSummon);
        }
        private void onBtnRecycleClick(GameObject go)
        {
            PCustomDataType.PEquipMark equipMark = Singleton<MarkMode>.Instance.getUnEmbedMarksById(curSelectEquipId);
            SysMarkVo markVo = BaseDataMgr.instance.GetDataById<SysMarkVo>(equipMark.markId);
            // Marks at quality 3 or above need confirmation before recycling; lower ones are
            // recycled straight away.
            if (markVo.quality >= 3)
            {
                ConfirmMgr.Instance.ShowOkCancelAlert2(LanguageManager.GetWord("MarkView_1600"), "Mark_Recycle", () =>
                {
                    request15();
                });
            }
            else
                request15();

            setBtnChange(true);//显示所有孔蒙版钩钩
        }
        private void request15()
        {
            // The waiting view opens before the request is sent.
            Singleton<WaitingView>.Instance.DelayOpenView(btnRecycle);
            Singleton<MarkControl>.Instance.request15(curSelectEquipId);
        }

        /// <summary>
        /// Builds the upgrade popup for upHoleIndex from current data and rebinds its button each
        /// time, so the click handler sees the values computed here.
        /// </summary>
        private void showUpAlert()
        {
            PCustomDataType.PGoods pGoods = Singleton<RoleMode>.Instance.getEquipById(curSelectEquipId);
            PCustomDataType.PEquipPos equipPos = Singleton<RoleMode>.Instance.GetEquipPos(pGoods.pos);
            PCustomDataType.PMarks pMarks = getEquipMarkByHoleIndex(equipPos, upHoleIndex);


            alertGo.SetActive(true);
            UILabel lab_name = NGUITools.FindInChild<UILabel>(alertGo, "name");
            UILabel lab_attr1 = NGUITools.FindInChild<UILabel>(alertGo, "attr/attr1");
            UILabel lab_attr2 = NGUITools.FindInChild<UILabel>(alertGo, "attr/attr2");
            UILabel lab_consume = NGUITools.FindInChild<UILabel>(alertGo, "attr/consume");
            UILabel lab_full = NGUITools.FindInChild<UILabel>(alertGo, "full");
            GameObject attrObj = NGUITools.FindChild(alertGo, "attr");
            Button btn = NGUITools.FindInChild<Button>(alertGo, "btn_up");

            // pMarks is present here because the up button is shown only on holes that hold a
            // mark.
            SysMarkVo pvo = BaseDataMgr.instance.GetDataById<SysMarkVo>(pMarks.markId);
            // At or above lvl_limit, the attribute block and the upgrade button give way to the
            // full-level label, which still shows the current attribute.
            bool isFullLv = pMarks.lvl >= pvo.lvl_limit;
            attrObj.SetActive(!isFullLv);
            NGUITools.SetActive(lab_full, isFullLv);
            btn.isEnabled = !isFullLv;
            lab_name.text = Singleton<MarkMode>.Instance.getMarkNameWithColor(pvo);
            int[] attrValue = StringUtils.GetStringToInt(pvo.value);
            if (VoUtils.isPercentAttr((PropertyConst)pvo.attr))
            {
                UILabel fullAttrLabel = NGUITools.FindInChild<UILabel>(alertGo, "full/attr");
                string curAttrText = "Lv." + pMarks.lvl + "\n" + VoUtils.GetRoleAttr(pvo.attr) + "：" + VoUtils.GetAttrPercent((uint)(attrValue[0] + attrValue[1] * (pMarks.lvl - 1)));
                lab_attr1.text = curAttrText;
                fullAttrLabel.text = curAttrText;
                // The next level uses base + step*L, and the step itself is appended in colour;
                // with base 100 and step 20 at level 3 this shows Lv.4 at 160 (+20).
                lab_attr2.text = "Lv." + (pMarks.lvl + 1) + "\n" + VoUtils.GetRoleAttr(pvo.attr) + "：" + VoUtils.GetAttrPercent((uint)(attrValue[0] + attrValue[1] * (pMarks.lvl)))
                + string.Format("[279800]{0}[-]", "(+" + VoUtils.GetAttrPercent((uint)(attrValue[1])) + ")");
            }
            else
            {
                UILabel fullAttrLabel = NGUITools.FindInChild<UILabel>(alertGo, "full/attr");
                string curAttrText = "Lv." + pMarks.lvl + "\n" + VoUtils.GetRoleAttr(pvo.attr) + "：" + (attrValue[0] + attrValue[1] * (pMarks.lvl - 1));
                lab_attr1.text = curAttrText;
                fullAttrLabel.text = curAttrText;
                lab_attr2.text = "Lv." + (pMarks.lvl + 1) + "\n" + VoUtils.GetRoleAttr(pvo.attr) + "：" + (attrValue[0] + attrValue[1] * (pMarks.lvl))
                + string.Format("[279800]{0}[-]", "(+" + attrValue[1] + ")");
            }
            int upNeedWakan = Singleton<MarkMode>.Instance.getMarkUpNeedWakan(pMarks);
            uint stoneNum = Singleton<MarkMode>.Instance.getMarkStoneNum();
            uint stoneExp = Singleton<MarkMode>.Instance.getMarkStoneExp();
            // Stones count as stoneExp wakan each; with wakan 50 and 3 stones worth 20 each, the
            // total is 110.
            uint totalWakan = Singleton<MarkMode>.Instance.wakan + stoneNum * stoneExp;
            // Both the wakan and stone counts are coloured by the same comparison against the
            // combined total, so against a total of 110 a cost of 80 colours both green and a cost
            // of 120 colours both red.
            lab_consume.text = isFullLv ? string.Format("[FED600]{0}[-]",LanguageManager.GetWord("MarkView_1700")) :
                string.Format(LanguageManager.GetWord("MarkView_1800"),upNeedWakan) + "\n" + 
                string.Format(LanguageManager.GetWord("MarkView_1900"), string.Format((upNeedWakan) <= totalWakan ? "[279800]{0}[-]" : "[ff0000]{0}[-]" ,Singleton<MarkMode>.Instance.wakan)) + "\n" +
                string.Format(LanguageManager.GetWord("MarkView_2500"),string.Format((upNeedWakan) <= totalWakan ? "[279800]{0}[-]" : "[ff0000]{0}[-]" , stoneNum));

            btn.onClick = delegate(GameObject go)
            {
                // Checks run in order: short even with stones, already at the cap, then needing
                // stones. In the example a cost of 80 exceeds wakan 50, so the stone-use
                // confirmation appears before request17 is sent.
                if (upNeedWakan > totalWakan)
                {
                    MessageManager.ShowError(LanguageManager.GetWord("MarkView_2000"));
                    return;
                }
                if (isFullLv)
                {
                    MessageManager.ShowError(LanguageManager.GetWord("MarkView_2100"));
                    return;
                }
                if (upNeedWakan > Singleton<MarkMode>.Instance.wakan)
                {
                    ConfirmMgr.Instance.ShowCommonAlert2(string.Format(LanguageManager.GetWord("MarkView_2600"),stoneExp), "MARK_USE_TIP", () =>
                    {
                        Singleton<MarkControl>.Instance.request17(curSelectEquipId, upHoleIndex);
                    }, string.Empty, null, string.Empty, null);
                }
                else
                {
                    Singleton<MarkControl>.Instance.request17(curSelectEquipId, upHoleIndex);
                }
            };
        }

        /// <summary>
        /// Plays a UI effect on the equipment icon; the setup callback parents it to equipIcon with
        /// zero offset and unit scale, and moves it onto the TopUI layer.
        /// </summary>
        public void AddEffect()
        {
            EffectMgr.Instance.CreateUIEffect("30041", Vector3.zero, delegate ()
            {

            }, true, (GameObject effectObj) =>
            {
                effectObj.transform.parent = equipIcon.transform;
                effectObj.transform.localPosition = Vector3.zero;
                effectObj.transform.localScale = Vector3.one;
                NGUITools.SetLayer(effectObj, LayerMask.NameToLayer("TopUI"));
            }, false, false, false, false);
        }


        public Button GetGuideEquip()
        {
            Button btn = null;
            return btn;
        }

        /// <summary>
        /// Returns the replace button of hole 1 for the guide, or null while the hole list has not
        /// been built by Init.
        /// </summary>
        public Button GetGuideHole()
        {
            Button btn = null;
            if (holeGoList != null && holeGoList.Length > 0)
            {
                GameObject go = holeGoList[0];
                btn = NGUITools.FindInChild<Button>(go, "btn_replace");
            }
            return btn;
        }

        private void selectMarkQuality(GameObject go)
        {
            Singleton<AutoSummonView>.Instance.OpenView();
        }
        /// <summary>
        /// Clears the pending mark of autoSelectEquipId, the equipment auto mode ran on. This can
        /// differ from the current selection when Update stops auto mode after a selection change,
        /// which is also why go may be null.
        /// </summary>
        private void stopAuto(GameObject go)
        {
            isAutoMark = false;
            setBtnChange(true);//显示所有孔蒙版钩钩
            Singleton<MarkMode>.Instance.removeUnEmbedMarks(autoSelectEquipId);
        }
        /// <summary>
        /// Public entry that starts auto mode: records the equipment so Update can detect a change,
        /// and swaps the summon buttons for the stop button.
        /// </summary>
        public void SetAuto()
        {
            isAutoMark = true;
            setBtnChange(false);
            autoSelectEquipId = curSelectEquipId;
        }
        /// <summary>
        /// true shows the summon and auto buttons and hides stop; false does the reverse.
        /// </summary>
        private void setBtnChange(bool o)
        {
            btnSummon.SetActive(o);
            btn_summonAuto.SetActive(o);
            btnStop.SetActive(!o);
        }
        /// <summary>
        /// Public and static, so it is shared by all instances; Update sends it plus 2, so the
        /// default of 1 goes out as 3.
        /// </summary>
        public static int color = 1;
        /// <summary>
        /// Runs the auto loop: while auto mode is on, every mtime seconds it either sends
        /// ReqSmeltCallMarkTen for the unchanged selection or stops auto mode. addtime resets only
        /// after a request, so with 0.3 s frames the requests go out at 0.6 s and again 0.6 s
        /// later.
        /// </summary>
        public override void Update()
        {
            addtime += Time.deltaTime;
            if (isAutoMark && addtime >= mtime)
            {
                if (autoSelectEquipId == curSelectEquipId)
                {
                    Singleton<MarkControl>.Instance.ReqSmeltCallMarkTen(curSelectEquipId, (byte)(color + 2));
                    addtime = 0;
                }
                else
                    stopAuto(null);
            }
        }
    }

}
