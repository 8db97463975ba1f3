/*
 * Shows a row of equipment slots, numbered 1 to 8, that can be placed inside another panel, and
 * reports which worn item the player picks. Callers open it with OpenView(panel, pos, type); after
 * opening it attaches under that panel and fills each slot from the worn set in RoleMode. It
 * refreshes again when RoleMode reports an equipment update. Clicks pass through an optional
 * checkSelectFunc veto before selectEquip highlights the slot and raises EquipSelectHandler. The
 * parent type decides whether slots can be level-locked and which mode answers the upgrade-tip
 * query.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Com.Game.Module.Role;
using com.game.manager;
using com.game.vo;
using com.game.data;
using com.game.consts;
using com.game.module.test;
using Com.Game.Module.Waiting;
using com.game.Public.Message;
using Assets.Scripts.com.game.module.Alchemy;
using Assets.Scripts.com.game.module.Power;

namespace Assets.Scripts.com.game.module.Role.Equip
{
    public class SimpleEquipList : BaseView<SimpleEquipList>
    {
        private const int ITEM_NUM_MAX = 8;

        /// <summary>
        /// Slot index of the highlighted item. 0 means nothing is selected, because entry 0 of
        /// equipList is null.
        /// </summary>
        private int curSelectPos;
        public uint curSelectId;
        private UIPanel pPanel;
        private Vector3 pos;
        public delegate void EquipNotification(PCustomDataType.PEquipPos equipPos, PCustomDataType.PGoods pGoods);
        public event EquipNotification EquipSelectHandler;
        /// <summary>
        /// One-shot selection request: a value above 0 replaces curSelectPos on the next
        /// updateEquip, and is then reset to 0.
        /// </summary>
        public int preSelectPos;
        /// <summary>
        /// Lets the caller veto a click. It receives the slot index and that slot's goods, which
        /// are null for an empty or locked slot.
        /// </summary>
        public delegate bool CheckSelectDelegate(int pos, PCustomDataType.PGoods pGoods);
        public CheckSelectDelegate checkSelectFunc;
        private SimpleEquipParentType parentType;

        /// <summary>
        /// Indexed by equip position: entry 0 is a null placeholder, and entries 1 to 8 map to the
        /// child objects named "1" to "8".
        /// </summary>
        private List<EquipItem> equipList = new List<EquipItem>();

        public override string url
        {
            get { return "UI/Role/SimpleEquipList.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }
        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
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
            var upTips = FindChild("uptipsTemplate");
            upTips.SetActive(false);
            equipList.Clear();
            // The null placeholder keeps list indices equal to the slot numbers parsed from child
            // names in onEquipClick and to goods.pos in updateEquip.
            equipList.Add(null);
            for (var i = 0; i < ITEM_NUM_MAX; i++)
            {
                var item = new EquipItem();
                var go = FindChild((i + 1).ToString());
                item.label = NGUITools.FindInChild<UILabel>(go, "Label");
                item.sprite = NGUITools.FindInChild<UISprite>(go, "icon");
                item.select = NGUITools.FindInChild<UISprite>(go, "select");
                // Each slot gets its own copy of the hidden template, scaled down and turned 180
                // degrees, and starts hidden until UpdateUpTip decides.
                item.upTips = NGUITools.AddChild(go, upTips);
                item.upTips.transform.localScale = new Vector3(0.3f, 0.5f);
                item.upTips.transform.localEulerAngles = new Vector3(0, 0, 180);
                item.upTips.SetActive(false);
                item.go = go;
                equipList.Add(item);
                go.GetComponent<UIWidgetContainer>().onClick = onEquipClick;
            }

            ViewManager.UnRegister(this);
        }

        private void onEquipClick(GameObject go)
        {
            // The slot number comes from the clicked object's name, so the children must stay
            // named "1" to "8".
            int pos = Convert.ToInt32(go.name);
            if (checkSelectFunc != null && !checkSelectFunc(pos, equipList[pos].data))
            {
                return;
            }
            // Empty and level-locked slots have null data, so clicking them changes nothing.
            if (equipList[pos].data != null)
            {
                curSelectPos = pos;
                selectEquip();
            }

        }

        private void selectEquip()
        {
            for (int i = 1; i < equipList.Count; i++)
            {
                if (curSelectPos == i)
                {
                    NGUITools.SetActive(equipList[i].select, true);
                }
                else
                {
                    NGUITools.SetActive(equipList[i].select, false);
                }
            }
			// Guards position 0, whose list entry is null, and slots that hold no goods.
			if(equipList[curSelectPos]==null || equipList[curSelectPos].data==null)
			{
				return;
			}
            var goods = equipList[curSelectPos].data;
            var equipPos = equipList[curSelectPos].equipPos;
            // Stored before the event fires, so a handler that reads curSelectId sees the new id.
            this.curSelectId = goods.id;
            if (this.EquipSelectHandler != null)
            {
                this.EquipSelectHandler(equipPos, goods);
            }

        }

        /// <summary>
        /// This overload must be used, not the bare OpenView, because HandleAfterOpenView reads
        /// pPanel and pos.
        /// </summary>
        public void OpenView(UIPanel panel, Vector3 pos, SimpleEquipParentType type = SimpleEquipParentType.Alchemy)
    {
        this.parentType = type;
        this.pPanel = panel;
        this.pos = pos;
        OpenView();
    }

        public UIPanel GetParentPanel()
        {
            return pPanel;
        }
        public override void RegisterUpdateHandler()
        {
            RoleMode.Instance.dataUpdated += updateInfoHandler;
        }

        public override void CancelUpdateHandler()
        {
            RoleMode.Instance.dataUpdated -= updateInfoHandler;
        }

        protected override void HandleAfterOpenView()
        {
            transform.parent = pPanel.transform;
            transform.localPosition = pos;
            // One depth above the parent panel, so the slots draw on top of it.
            this.gameObject.GetComponent<UIPanel>().depth = pPanel.depth + 1;
            updateEquip();
            UpdateUpTip();
        }

        private void updateInfoHandler(object sender, int code)
        {
            if (code == RoleMode.Instance.UPDATE_EQUIP)
            {
                updateEquip();
            }
        }

        private void updateEquip()
        {
            // 0 asks for the set that is worn.
            List<PCustomDataType.PGoods> eList = RoleMode.Instance.GetCurEquipSetList(0);
            // Nine flags, index 0 unused, record which of slots 1 to 8 received a worn item. A
            // config position of 9 or more is skipped by the check below.
            bool[] posList = new bool[9];
            EquipItem item;
            foreach (var data in eList)
            {
                var goods = BaseDataMgr.instance.GetDataById<SysEquipVo>(data.goodsId);
                if (goods == null || goods.pos >= posList.Length)
                {
                    continue;
                }
                
                posList[goods.pos] = true;
                item = equipList[goods.pos];
                item.sprite.spriteName = "pos" + goods.pos;
                item.label.text = GoodsConst.GetEquipPosName((int)goods.pos);
                item.data = data;
                item.equipPos = RoleMode.Instance.GetEquipPos(data.pos);
                
            }

            // The previous selection is kept only if that slot is still filled. Otherwise it is
            // cleared, so the loop below picks the first usable slot.
            if (!posList[curSelectPos])
            {
                curSelectPos = 0;
            }

            if (preSelectPos > 0)
            {
                curSelectPos = preSelectPos;
                preSelectPos = 0;
            }
            for (int i = 1; i < equipList.Count; i++)
            {
                item = equipList[i];
                if (posList[i])
                {
                    if (parentType == SimpleEquipParentType.Power)
                    {
                        // The config id follows the slot index: slot 1 looks up 76, and slot 8
                        // looks up 83. If there is no entry, the slot is not locked.
                        var vo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint)(76+i-1));
                        if (vo != null && MeVo.instance.Level < vo.lvl)
                        {
                            // Below the required level, the slot is shown as locked with the level
                            // in its text, and its data is cleared so it cannot be clicked or
                            // chosen below.
                            item.sprite.spriteName = "pos0";
                            item.label.text = string.Format(LanguageManager.GetWord("SimpleEquipList_100"), vo.lvl);
                            item.data = null;
                            item.equipPos = null;
                            continue;
                        }
                    }
                    // Picks the first filled, unlocked slot in order 1 to 8. For example, with
                    // slots 3 and 5 filled, slot 3 is selected.
                    if (curSelectPos == 0)
                    {
                        curSelectPos = i;
                    }
                }
                else
                {
                    item.sprite.spriteName = "pos0";
                    item.label.text = LanguageManager.GetWord("SimpleEquipList_200");
                    item.data = null;
                    item.equipPos = null;
                }
            }
            // If no slot is usable, curSelectPos stays 0: all highlights are turned off and no
            // event is raised.
            selectEquip();
        }

        public UIWidgetContainer GetEquipByPos(int pos)
        {
            // Position 0 is the placeholder and gives null. Valid slots are 1 to 8.
            if (equipList[pos] == null)
            {
                return null;
            }
            return equipList[pos].go.GetComponent<UIWidgetContainer>();
        }

        public override void Update() { }

        public void UpdateUpTip()
        {

            for (int i = 0; i < equipList.Count; i++)
            {
                var item = equipList[i];
                if (item == null)
                {
                    continue;
                }
                bool isShow = false;
                // An empty or locked slot never shows a tip. Filled slots ask the mode that
                // matches parentType.
                if (item.data == null)
                {
                    isShow = false;
                }
                else
    {
                    switch (parentType)
        {
            case SimpleEquipParentType.Alchemy:
                isShow = AlchemyMode.Instance.GetPartsUpTipShow(item.data, item.equipPos);
                break;
            case SimpleEquipParentType.Power:
                isShow = PowerMode.Instance.GetPartsUpTipShow(item.data);
                break;
        }
    }
                item.upTips.SetActive(isShow);
            }
        }

        public override void Clear()
    {
        // Dropped on clear, so the next opener has no selection check unless it sets one again.
        checkSelectFunc = null;
        base.Clear();
    }
    }

    /// <summary>
    /// UI parts and current contents of one slot. While data is null the slot counts as empty or
    /// locked.
    /// </summary>
    class EquipItem
    {
        public UILabel label;
        public UISprite sprite;
        public UISprite select;
        public GameObject go;
        public PCustomDataType.PGoods data;
        public GameObject upTips;
        public PCustomDataType.PEquipPos equipPos;
    }
}
