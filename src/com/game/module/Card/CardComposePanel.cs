/*
 * Shows one row per card-group table entry, each row a GroupItem with one slot per card part. It
 * also routes the player's put-on, take-off and use requests to CardControl. Rows are built once
 * in Init and stay hidden until group info from CardMode is present. When CardMode raises
 * dataUpdated, the panel refreshes all rows or a single row. It then reorders rows by moving their
 * GameObjects between the fixed positions kept in posList. GroupItem reads CardMode's compose data
 * to decide which slots are grayed out and which show the hhhd marker, and it sends requests when
 * a slot is clicked.
 */
using System;
using System.Collections.Generic;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using PCustomDataType;
using Proto;
using UnityEngine;
using com.game.Public.Confirm;
using Assets.Scripts.com.game.module.Tips;

namespace Com.Game.Module.Card
{

    public class CardComposePanel : SimpleView
    {
        UIScrollView scrollView;

        /// <summary>
        /// items and posList stay in table order; only cardVos is reordered by sortGroup, and its
        /// order decides which stored position each row takes.
        /// </summary>
        List<GroupItem> items;
        List<Vector3> posList;
        List<Assets.Scripts.com.game.module.Card.CardComposeVo> cardVos;
        public CardComposePanel()
            : base()
        {

        }
        protected override void Init()
        {
            scrollView = FindInChild<UIScrollView>("panel");

            initItems();
        }

        /// <summary>
        /// Clones the item1 template once per table entry under the same parent, 77 units lower
        /// each time. The third entry (i = 2) sits at pos.y - 154. Every row starts inactive.
        /// </summary>
        private void initItems()
        {
            posList = new List<Vector3>();
            cardVos = new List<Assets.Scripts.com.game.module.Card.CardComposeVo>();
            items = new List<GroupItem>();

            // Assumes the table has at least one entry; an empty list throws at partList[0].
            List<com.game.data.SysCardPartVo> partList = BaseDataMgr.instance.GetDataListByType<com.game.data.SysCardPartVo>();

            GameObject item1 = FindChild("panel/item1");
            GameObject parent = item1.transform.parent.gameObject;

            Vector3 pos = item1.transform.localPosition;

            GroupItem gitem = NGUITools.AddMissingComponent<GroupItem>(item1);
            gitem.Init();
            items.Add(gitem);
            gitem.setVo(partList[0]);
            gitem.gameObject.SetActive(false);

            posList.Add(new Vector3(pos.x, pos.y, 0));

            // cardVos[i] is filled in the same order as items and posList, so before the first
            // sort, row i, position i and compose data i all describe table entry i.
            cardVos.Add(Singleton<CardMode>.Instance.getCardComposeVo(partList[0].id));

            for (int i = 1; i < partList.Count; i++)
            {
                GameObject item = NGUITools.AddChild(parent, item1);
                item.name = "item"+(i+1);

                float posx = pos.x;
                float posy = -i * 77 + pos.y;

                item.transform.localPosition = new Vector3(posx, posy, 0);
                item.transform.localScale = item1.transform.localScale;

                gitem = NGUITools.AddMissingComponent<GroupItem>(item);
                gitem.Init();
                items.Add(gitem);
                gitem.setVo(partList[i]);
                gitem.gameObject.SetActive(false);

                posList.Add(new Vector3(posx, posy, 0));

                cardVos.Add(Singleton<CardMode>.Instance.getCardComposeVo(partList[i].id)); 
            }
        }

        /// <summary>
        /// After a descending sort, the group with the highest score takes posList[0], the
        /// template's top position, and the others follow downward. A row whose id were missing
        /// from cardVos would get index -1 and throw.
        /// </summary>
        private void sortGroup()
        {
            cardVos.Sort(sortGroupFun);
            foreach (GroupItem item in items)
            {
                int index = cardVos.FindIndex((o) => o.id == item.vo.id);
                item.gameObject.transform.localPosition = posList[index];
            }
        }

        /// <summary>
        /// Returns 1 when a scores lower, which places higher getSortValue results first; equal
        /// scores return 0 and keep no defined order.
        /// </summary>
        private int sortGroupFun(Assets.Scripts.com.game.module.Card.CardComposeVo a, Assets.Scripts.com.game.module.Card.CardComposeVo b)
        {
            int v = 0;
            int aValue = a.getSortValue();
            int bValue = b.getSortValue();

            if (aValue != bValue)
            {
                v = aValue < bValue ? 1 : -1;
            }

            return v;
        }
        /// <summary>
        /// The view is drawn here only when group info is already in CardMode. Otherwise the method
        /// only sends the request, and the rows stay hidden until a later update draws them. The
        /// hhhd markers are rechecked in both cases.
        /// </summary>
        public override void Show()
        {
            base.Show();
            CardMode mode = Singleton<CardMode>.Instance;
            if (mode.groupInfo == null)
            {
                Singleton<CardControl>.Instance.requestGroupInfo();
            }
            else
            {
                updateView();
            }

            checkGroupHHHD();
        }

        private void checkGroupHHHD()
        {
            foreach (GroupItem item in items)
            {
                item.checkHHHD();
            }
        }
        protected override void OnRegiest()
        {
            // Subscribes on register and unsubscribes in OnRemove, so a removed panel no longer
            // reacts to CardMode updates.
            Singleton<CardMode>.Instance.dataUpdated += this.DataUpdate;
        }

        protected override void OnRemove()
        {
            Singleton<CardMode>.Instance.dataUpdated -= this.DataUpdate;
        }

        private void DataUpdate(object sender, int code)
        {
            // Code 5 redraws every row and re-sorts, codes 11 and 12 refresh the one group stored
            // in changeGroup, and code 6 changes only the use toggle of updateGroup.
            switch (code)
            {
                case 5:
                    updateView();
                    break;
                case 11:
                case 12:
                    updateGroup(Singleton<CardMode>.Instance.changeGroup);
                    break;
                case 6:
                    updateState();
                    break;
            }
        }

        /// <summary>
        /// Finds the first row whose group chains contain the goods and compares it with what that
        /// slot wears now. If the same id is already worn, a message is shown; otherwise a put-on
        /// request is sent. The group id is sent as a byte.
        /// </summary>
        public void PutOn(PGoods p)
        {
            foreach (GroupItem item in items)
            {
                Assets.Scripts.com.game.module.Card.CardComposeVo vo = Singleton<CardMode>.Instance.getCardComposeVo(item.vo.id);
                int i = vo.getGroupIndex(p.goodsId);
                if (i != -1)
                {
                    uint oldId = item.getWearId(i);
                    if (oldId != p.goodsId)
                    {
                        Singleton<CardControl>.Instance.requestPutOn((byte)item.vo.id, p.goodsId);//自动穿戴的情况
                    }
                    else
                    {
                        MessageManager.Show(LanguageManager.GetWord("CardComposePanel_100"));
                    }
                    // Stops after the first matching group, so goods that appear in several groups
                    // only ever go to the earliest row in table order.
                    break;
                }
            }
        }

        /// <summary>
        /// p.id must match a row built in initItems; otherwise Find returns null and updateData
        /// throws.
        /// </summary>
        private void updateGroup(PCustomDataType.PCardGroup p)
        {
            GroupItem item = items.Find((o) => o.vo.id == p.id);
            item.updateData(p);
        }

        private void updateState()
        {
            byte group = Singleton<CardMode>.Instance.updateGroup;
            // Looks up the group's current state in the cached group info rather than in the
            // event, so CardMode must update both updateGroup and groupInfo before raising code 6.
            PCardGroup p = Singleton<CardMode>.Instance.groupInfo.list.Find((o) => o.id == group);
            GroupItem item = items.Find((o) => o.vo.id == p.id);
            item.updateState(p.state);
         
        }
        private void updateView()
        {
            CardGroupInfoMsg_110_5 groupInfo = Singleton<CardMode>.Instance.groupInfo;
            foreach (PCardGroup p in groupInfo.list)
            {
                updateGroup(p);
            }

            // Rows are activated after all updates, so a group with no server entry still appears,
            // showing only its grayed base cards.
            foreach(GroupItem item in items)
            {
                item.gameObject.SetActive(true);
            }
            sortGroup();
        }
    }
}

/// <summary>
/// One group row. It keeps the server's PCardGroup in data and the resolved slot ids in
/// composeList. Its ItemContainer slots are built once by setVo, which must run before updateData,
/// checkHHHD or getWearId, because those methods index items.
/// </summary>
class GroupItem:MonoBehaviour
{
    private UIToggle tog;
    private Button btn;
    private Button tipBtn;
    private List<ItemContainer> items;
    public com.game.data.SysCardPartVo vo;
    public bool isActived = false;
    private UILabel groupName;
    private List<uint> composeList;

    /// <summary>
    /// Holds the tip flag read from the slot during the last press, so that onTakeOff can ignore a
    /// click that ends a long press.
    /// </summary>
    private bool isShowTipNow = false;

    private PCardGroup data;
    public void Init()
    {
        tog = NGUITools.FindInChild<UIToggle>(this.gameObject, "ckb");
        btn = NGUITools.FindInChild<Button>(this.gameObject, "btn");
        groupName = NGUITools.FindInChild<UILabel>(this.gameObject, "ckb/label");
        btn.onClick = onClick;

        tipBtn = NGUITools.FindInChild<Button>(this.gameObject, "bg");
        tipBtn.onClick = onTipClick;
    }

    /// <summary>
    /// Returns the id resolved for slot index only if the server list really contains it. Before
    /// any server data, or for a slot showing its unowned base card, it returns 0.
    /// </summary>
    public uint getWearId(int index)
    {
        if (composeList == null)
        {
            return 0;
        }
        uint id = composeList[index];
        if (data != null && data.list.IndexOf(id) != -1)
        {
            return id;
        }
        return 0;
    }

    private void onTipClick(GameObject go)
    {
        CardGroupTipsView p = Singleton<CardGroupTipsView>.Instance;
        p.OpenView(this.vo.id,go.transform.position .x, go.transform.position.y);
    }

    private void onClick(GameObject go)
    {
        // Sends use when the toggle reads off and cancel when it reads on. A group that is not
        // fully worn only gets a message.
        if (isActived)
        {
            Singleton<Com.Game.Module.Card.CardControl>.Instance.requestGroupUse((byte)vo.id, !tog.value);
        }
        else
        {
            MessageManager.Show(LanguageManager.GetWord("CardComposePanel_200"));
        }
    }

    public void updateState(byte state)
    {
        tog.value = state == 1;
    }

    /// <summary>
    /// isActived starts true and is cleared by any slot whose resolved id the server list lacks.
    /// The row counts as activated only when every slot is owned.
    /// </summary>
    public void updateData(PCardGroup p)
    {
        data = p;
        gameObject.SetActive(true);
        isActived = true;
        tog.value = p.state == 1;

        Assets.Scripts.com.game.module.Card.CardComposeVo vo = Singleton<Com.Game.Module.Card.CardMode>.Instance.getCardComposeVo(p.id);
        composeList = vo.getComposeList(p.list);
        ItemContainer item = null;

        uint wearId = 0;
        for (int i = 0; i < items.Count; i++)
        {
            item = items[i];
            wearId = composeList[i];
            int groupIndex = vo.getGroupIndex(wearId);
            bool hhhd = false;
            // An owned slot is drawn in color and asks canWear about its current card. An unowned
            // slot stays gray and asks with 0, which marks the slot as empty.
            if (p.list.IndexOf(wearId) != -1)
            {
                item.spriteIcon.IsGray = false;
                item.spriteLevelTag.IsGray = false;
                hhhd = Singleton<Com.Game.Module.Card.CardMode>.Instance.canWear(p.id, groupIndex, wearId);
                NGUITools.FindChild(item.gameObject, "hhhd").SetActive(hhhd);
            }
            else
            {
                item.spriteIcon.IsGray = true;
                item.spriteLevelTag.IsGray = true;
                isActived = false;
                hhhd = Singleton<Com.Game.Module.Card.CardMode>.Instance.canWear(p.id, groupIndex, 0);
                NGUITools.FindChild(item.gameObject, "hhhd").SetActive(hhhd);
            }

            if (item.GoodsId != wearId)//为了不重复设置
            {
                item.setGoods(wearId, 0, true);
                item.updateGoodsSprite();
            }
        }
    }

    /// <summary>
    /// Recomputes the markers from what is on screen rather than from data: a colored slot passes
    /// its shown goods id, a gray one passes 0. This lets it run before any server data arrives.
    /// </summary>
    public void checkHHHD()
    {
        ItemContainer item = null;

        for (int i = 0; i < items.Count; i++)
        {
            item = items[i];
            Assets.Scripts.com.game.module.Card.CardComposeVo vo = Singleton<Com.Game.Module.Card.CardMode>.Instance.getCardComposeVo(this.vo.id);
            int groupIndex = vo.getGroupIndex(this.vo.part[i]);
            uint wearId = 0;
            if (!item.spriteIcon.IsGray)
            {
                wearId = item.GoodsId;
            }
            bool hhhd = Singleton<Com.Game.Module.Card.CardMode>.Instance.canWear(this.vo.id, groupIndex, wearId);
            NGUITools.FindChild(item.gameObject, "hhhd").SetActive(hhhd);
        }
    }
    /// <summary>
    /// Builds the slots only on the first call. A later call replaces vo but keeps the slots and
    /// the group name of the first group.
    /// </summary>
    public void setVo(com.game.data.SysCardPartVo vo)
    {
        this.vo = vo;
        if (items == null)
        {
            items = new List<ItemContainer>();
            int partCount = vo.part.Length;
            // Slot objects are named item1 to item5, so part i - 1 goes to child "item" + i. Each
            // slot starts gray, showing its base card.
            for (int i = 1; i <= partCount; i++)
            {
                GameObject slot = NGUITools.FindChild(this.gameObject, "item"+i);
                slot.SetActive(true);
                ItemContainer item = NGUITools.AddMissingComponent<ItemContainer>(slot).initContainer();
                items.Add(item);
                item.isShowTipsForLongPress = true;
                item.setTipsActive(false);
                item.setGoods(vo.part[i-1],0);
                item.spriteIcon.IsGray = true;
                item.spriteLevelTag.IsGray = true;
                item.updateGoodsSprite();
                item.onClick = onTakeOff;
                // Runs on both press and release. The tip flag is read before the tips are opened
                // or closed, so on release it records whether a tip was showing during the press.
                item.onPress = (go,state) => {
                    isShowTipNow = item.isShowTipNow;
                    if (state)
                    {
                        item.TryOpenTips();
                    }
                    else
                    {
                        if (item.SetTipsClose())
                        {
                            Singleton<Assets.Scripts.com.game.module.Tips.GoodsTipsView>.Instance.CloseView();
                        }
                    }
                };
            }

            // Hides the unused slot objects up to the fifth. A group with five parts hides none.
            for (int i = partCount + 1; i <= 5; i++)
            {
                NGUITools.FindChild(this.gameObject, "item"+i).SetActive(false);
            }

            groupName.text = vo.name;
        }
    }

    /// <summary>
    /// With no hhhd marker, a click on a colored slot takes its card off. With the marker shown,
    /// the click asks CardMode for the best owned goods for that slot and puts them on. A gray slot
    /// without a marker does nothing.
    /// </summary>
    private void onTakeOff(GameObject go)
    {
        if (isShowTipNow)
        {
            return;
        }
        ItemContainer item = go.GetComponent<ItemContainer>();
        bool hhhd = NGUITools.FindChild(item.gameObject, "hhhd").activeSelf;
        if (!hhhd)
        {
            if (!item.spriteIcon.IsGray)
            {
                Singleton<Com.Game.Module.Card.CardControl>.Instance.requestTakeOff((byte)vo.id, item.GoodsId);
            }
        }
        else
        {
            Assets.Scripts.com.game.module.Card.CardComposeVo vo = Singleton<Com.Game.Module.Card.CardMode>.Instance.getCardComposeVo(this.vo.id);
            // A gray slot still carries its base part id, which the chain map resolves to its own
            // slot index.
            int index = vo.getGroupIndex(item.GoodsId);
            PGoods p = Singleton<Com.Game.Module.Card.CardMode>.Instance.findBestGoods(vo, index);

            if (p != null)
            {
                Singleton<Com.Game.Module.Card.CardControl>.Instance.requestPutOn((byte)this.vo.id, p.goodsId);
            }
        }
    }
}
