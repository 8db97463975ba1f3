/*
 * Runs the card refine screen. A left menu lists card part groups, and each group can expand into
 * the cards in it. A detail area shows the selected card, the card it refines into, and both
 * costs. GroupTypeItem rows open a group through onSelectType, which fills the GroupSubTypeItem
 * list and pushes later rows down. A sub-row click reaches onSelectItem, which fills the detail
 * area and records in notEnoughId whether materials are short. The three buttons send single,
 * batch or whole-bag refine requests through CardControl, and CardMode events refresh counts.
 * selectGroup and selectId hold the shared selection and are cleared on every Show.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.Game.Module.Card;
using com.game.data;
using com.game.utils;
using com.game.manager;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.module.test;
using com.game.Public.Message;
using com.game.Public.Confirm;
using Assets.Scripts.com.game.module.Card;
using PCustomDataType;


namespace Com.Game.Module.Card
{
    public class CardRefinePanel : SimpleView
    {
        /// <summary>
        /// Height of one card row in the expanded list; ItemHeight is the spacing between group
        /// rows.
        /// </summary>
        private int SubItemHeight = 25;
        private int ItemHeight = 45;

        /// <summary>
        /// Total height of the currently expanded card list. Group rows below the open one are
        /// shifted down by this amount; it is 0 when nothing is expanded.
        /// </summary>
        private int subHeight = 0;
        private Transform groupTypes;
        private GameObject subType;
        private List<GroupTypeItem> types;
        private ItemContainer item1;
        private ItemContainer item2;
        private ItemContainer consume1;
        private ItemContainer consume2;
        private UILabel consumeNum1;
        private UILabel consumeNum2;
        private UILabel item1Name;
        private UILabel item2Name;
        private UILabel tips;
        private UISprite consumeNumBg1;
        private UISprite consumeNumBg2;

        /// <summary>
        /// The current selection. selectId 0 means no card is selected and blocks both refine
        /// buttons. selectGroup 0 keeps every sub-row unhighlighted.
        /// </summary>
        private byte selectGroup = 0;
        private uint selectId = 0;

        private Button btn;
        private Button btn2;
        private Button btn3;

        private List<GroupSubTypeItem> subItems;



        

        /// <summary>
        /// Item id of the refine material the bag is short of, or 0. While it is non-zero, btn and
        /// btn2 open the guide for getting that item instead of sending a request.
        /// </summary>
        private uint notEnoughId = 0;

        /// <summary>
        /// refineNum1 is how many refines the spare card copies allow, and refineNum2 is how many
        /// the material stock allows.
        /// </summary>
        private int refineNum1 = 0;
        private int refineNum2 = 0;

        /// <summary>
        /// Cost row for the last selected card that can refine; it stays null until such a card is
        /// picked.
        /// </summary>
        private SysCardCostVo cost;

        protected override void Init()
        {
            subItems = new List<GroupSubTypeItem>();
            groupTypes = FindInChild<Transform>("itemKindView");
            subType = FindChild("itemKindView/subType");
            // The expanded card list stays hidden until a group is opened.
            subType.SetActive(false);

            initGroupTypes();

            item1 = NGUITools.AddMissingComponent<ItemContainer>(FindChild("item1/item")).initContainer();
            item2 = NGUITools.AddMissingComponent<ItemContainer>(FindChild("item2/item")).initContainer();
            consume1 = NGUITools.AddMissingComponent<ItemContainer>(FindChild("consume1")).initContainer();
            consume2 = NGUITools.AddMissingComponent<ItemContainer>(FindChild("consume2")).initContainer();
            item1Name = FindInChild<UILabel>("item1/name");
            item2Name = FindInChild<UILabel>("item2/name");
            consumeNum1 = FindInChild<UILabel>("consume1/label");
            consumeNum2 = FindInChild<UILabel>("consume2/label");
            consumeNumBg1 = FindInChild<UISprite>("consume1/numBg");
            consumeNumBg2 = FindInChild<UISprite>("consume2/numBg");
            tips = FindInChild<UILabel>("tips");

            btn = FindInChild<Button>("btn");
            btn2 = FindInChild<Button>("btn2");
            btn3 = FindInChild<Button>("btn3");

            // All three buttons share one handler, which tells them apart by the clicked
            // GameObject.
            btn.onClick = onClick;
            btn2.onClick = onClick;
            btn3.onClick = onClick;

        }

        private void onClick(GameObject go)
        { 
            if (go == btn3.gameObject)
            {
                // With (0, 0), this asks for the materials of a whole-bag refine. If the list is
                // empty, only a message is shown.
                List<PKeyValue> mats = Singleton<CardMode>.Instance.GetBatchRefineMaterials(0, 0);
                if (mats != null && mats.Count > 0)
                {
                    // The list sent on confirm is the one from the (0, 0) call above. This call's
                    // result is not kept; the other branch sets selectTarget to 0.
                    if (selectId != 0)
                        Singleton<CardMode>.Instance.GetBatchRefineMaterials(selectId, 0);
                    else
                        Singleton<CardMode>.Instance.selectTarget = 0;

                    ConfirmMgr.Instance.ShowCommonAlert2(LanguageManager.GetWord("CardRefinePanel_100"), "ONE_KEY_CARD_REFINE_IN_BAG",
                        () =>
                        {
                            Singleton<CardControl>.Instance.requestRefineOneKey(mats);
                        });
                   
                }
                else
                {
                    MessageManager.Show(LanguageManager.GetWord("CardRefinePanel_200"));
                }
                return;


            }



            // The checks run in order: nothing selected does nothing, then a material shortage
            // redirects to the guide. Both apply to btn and btn2.
            if (selectId == 0)
            {
                return;
            }

            if (notEnoughId != 0)
            {
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(notEnoughId);
                return;
            }
            if (go == btn.gameObject)
            {
                // Requests one refine of the selected card within its group.
                Singleton<CardControl>.Instance.requestRefine(selectGroup, selectId, 1);
            }
            else
            {
                // The batch list depends on the selected card and group. Group 0 sends only the
                // list, while other groups also pass the group and card id, each behind its own
                // confirm prompt.
                List<PKeyValue> mats = Singleton<CardMode>.Instance.GetBatchRefineMaterials(selectId,selectGroup);
                if (mats != null && mats.Count > 0)
                {
                    if (selectGroup == 0)
                    {
                        ConfirmMgr.Instance.ShowCommonAlert2(LanguageManager.GetWord("CardRefinePanel_300"), "ONE_KEY_CARD_REFINE1",
                        () =>
                        {
                            Singleton<CardControl>.Instance.requestRefineOneKey(mats);
                        });
                    }
                    else
                    {
                        ConfirmMgr.Instance.ShowCommonAlert2(LanguageManager.GetWord("CardRefinePanel_400"), "ONE_KEY_CARD_REFINE2",
                        () =>
                        {
                            {
                                Singleton<CardControl>.Instance.requestRefineOneKey(selectGroup, selectId, mats);
                            }
                        });
                    }
                }
                else
                {
                    MessageManager.Show(LanguageManager.GetWord("CardRefinePanel_500"));
                }
               
            }
        }

        private void initGroupTypes()
        {
            types = new List<GroupTypeItem>();
           
            var partList = BaseDataMgr.instance.GetDataListByType<SysCardPartVo>();

            int partCount = partList.Count;   //要创建的数目

            // Child 0 is not a row: rows sit at children 1 to partCount and are cloned from child
            // 1. For example, childCount 4 with 5 parts gives need -2, so two clones are added.
            int childNum = groupTypes.childCount - 1;   
            int need = childNum - partCount;
            GameObject go = groupTypes.GetChild(1).gameObject;
            while (need < 0)
            {
                NGUITools.AddChild(this.groupTypes.gameObject, go);
                need++;
            }
            // Surplus rows are only hidden; with need counting down, the trailing rows after the
            // first partCount are the ones hidden.
            while (need > 0)
            {
                groupTypes.GetChild(partCount + need).gameObject.SetActive(false);
                need--;
            }

            // Each row is placed at -i * ItemHeight, so row 2 sits at y -90. Its name is set to
            // its index string.
            for (int i = 0; i < partCount; i++)
            {
                GroupTypeItem item = NGUITools.AddMissingComponent<GroupTypeItem>(groupTypes.GetChild(i + 1).gameObject);
                var pos = item.gameObject.transform.localPosition;
                pos.y = -i * ItemHeight;
                item.gameObject.transform.localPosition = pos;
                item.Init(this);
                item.setData(partList[i]);
                item.name = i+"";
                types.Add(item);

            }

        }

        /// <summary>
        /// Menu positions reset first, then the detail area, then the selection fields.
        /// </summary>
        private void reset()
        {
            resetMenuPos();
            resetContent();
            resetData();
            
        }

        /// <summary>
        /// Clearing these keeps resetSubSelectState from highlighting any row after a reset.
        /// </summary>
        private void resetData()
        {
            selectGroup = 0;
            selectId = 0;
        }

        /// <summary>
        /// Empties the detail area and also clears CardMode.refineSelectId and notEnoughId, so no
        /// stale shortage redirects a button press.
        /// </summary>
        private void resetContent()
        {
            Singleton<CardMode>.Instance.refineSelectId = 0;

            item1.Clear();
            item2.Clear();
            consume1.Clear();
            consume2.Clear();
            item1Name.text = string.Empty;
            item2Name.text = string.Empty;
            consumeNum1.text = string.Empty;
            consumeNum2.text = string.Empty;
            tips.SetActive(false);
            btn.SetActive(true);

            consumeNumBg1.SetActive(false);
            consumeNumBg2.SetActive(false);

            notEnoughId = 0;

        }

        /// <summary>
        /// Each time the view is shown, it starts from a collapsed menu and an empty selection,
        /// then refreshes every group's indicator.
        /// </summary>
        public override void Show()
        {
            base.Show();
            reset();
            checkHHHDs();
        }

        /// <summary>
        /// onSelectType passes false so the row that was just clicked keeps its own toggle state.
        /// Show passes true to unselect every group.
        /// </summary>
        public void resetMenuPos(bool changeSelectState=true)
        {
            for (int i = 0; i < types.Count; i++)
            {
                var pos = types[i].transform.localPosition;
                pos = new Vector3(pos.x, -i * ItemHeight, pos.z);
                types[i].transform.localPosition = pos;

                if (changeSelectState)
                    types[i].unSelect();

            }
            subType.SetActive(false);
            subHeight = 0;
        }

        /// <summary>
        /// If CardMode has no group info yet, nothing moves. When a group is closed (isOpen false),
        /// only the collapse from resetMenuPos applies.
        /// </summary>
        public void onSelectType(GroupTypeItem item, bool isOpen)
        {
            var groupInfo = Singleton<CardMode>.Instance.groupInfo;
            if (groupInfo == null)
                return;
           

            resetMenuPos(false);

            int index = types.IndexOf(item);
            if (isOpen)
            {

                // The group is matched by the row's id. A miss passes null to updateSubTypes,
                // which hides the list.
                var group = groupInfo.list.Find((o) => { return o.id == item.id; });
                updateSubTypes(group);

                // Traced example: index 1 with a 3-card group gives subHeight 3*25+20 = 95. The
                // list sits at y -90, and row 2 moves from -90 to -185.
                Vector3 pos = subType.transform.localPosition;
                pos = new Vector3(pos.x, -(index + 1) * ItemHeight, pos.z);
                subType.transform.localPosition = pos;

                for (int i = index + 1; i < types.Count; i++)
                {
                    Vector3 typePos = types[i].transform.localPosition;
                    typePos = new Vector3(typePos.x, typePos.y - subHeight, typePos.z);
                    types[i].transform.localPosition = typePos;

                    types[i].unSelect();

                }


                // Only one group stays open at a time: rows before and after the clicked one are
                // unselected.
                for (int i = 0; i < index; i++)
                {
                    types[i].unSelect();

                }


            }


        }

        private void updateSubTypes(PCardGroup group)
        {
            
            // An empty group hides the list and sets subHeight to 0, so the rows below are not
            // shifted. The old subItems are kept and only re-checked for highlight.
            if (group == null || group.list == null||group.list.Count==0)
            {
                subType.SetActive(false);
                subHeight = 0;
                resetSubSelectState();
                return;
            }
            subType.SetActive(true);


            // subHeight must be set before onSelectType shifts the rows below: 20 plus 25 per
            // card.
            subHeight = group.list.Count * SubItemHeight+20;
            int cardCount = group.list.Count;
            int rowCount=subType.transform.childCount;
            int need = rowCount - cardCount;

            // Child 0 is the sample row. Each clone is offset from its starting position by 25 per
            // row that already exists: with rowCount 2 and 4 cards, the clones go to -50 and -75.
            var sampleItem = subType.transform.GetChild(0).gameObject;
            int addedCount = 0;
            while(need<0){
                var go=NGUITools.AddChild(this.subType, sampleItem);
                var pos=go.transform.localPosition;
                go.transform.localPosition = new Vector3(pos.x, pos.y - (SubItemHeight + 0) * (rowCount + addedCount), pos.z);
                addedCount++;
                need++;
            }
            // Surplus rows are hidden, not destroyed. With rowCount 5 and 3 cards, need 2 hides
            // child 3 and then child 4.
            while (need > 0)
            {
                subType.transform.GetChild(rowCount-need).gameObject.SetActive(false);
                need--;
            }

            subItems.Clear();

            // The group is sorted before the rows are filled, so row order follows the sorted
            // list.
            Singleton<CardMode>.Instance.sortWearList(group);
            for (int i = 0; i < cardCount; i++)
            {
                var item=NGUITools.AddMissingComponent<GroupSubTypeItem>(subType.transform.GetChild(i).gameObject);
                item.Init(this);

                // Reactivates rows that an earlier, smaller group had hidden.
                subType.transform.GetChild(i).gameObject.SetActive(true);

                item.setData(group.list[i], (byte)group.id);
                item.name = i + "";
                subItems.Add(item);
            }
            resetSubSelectState();

        }

        private void resetSubSelectState()
        {
            foreach (var item in subItems)
            {
                // A row is highlighted only when both its group and id match a non-zero selection.
                if (selectGroup==0||selectId==0||item.group != selectGroup || item.id != selectId)
                {
                    item.unSelect();
                }
                else
                {
                    item.Select();

                }
            }
        }

        public void onSelectItem(uint id, byte group=0)
        {

            // id 0 is ignored and leaves the current selection and detail area unchanged.
            if (id == 0)
                return;


            this.selectId = id;
            this.selectGroup = group;

            resetSubSelectState();
            var vo=BaseDataMgr.instance.GetDataById<SysItemVo>(id);
            // The item's other field holds the next card id and must parse as an unsigned number,
            // or uint.Parse throws. A value of 0 means the card cannot be refined further, so the
            // content is cleared, the tip is shown and the refine button is hidden.
            uint nextCardId=uint.Parse(vo.other);
            if (nextCardId == 0)
            {
                resetContent();
                tips.SetActive(true);
                btn.SetActive(false);
            }
            else
            {
                item2.setGoods(nextCardId);
                item2.updateGoodsSprite();
                item2Name.text = item2.getItemColorName();

                tips.SetActive(false);
                btn.SetActive(true);

                consume1.setGoods(id);
                consume1.updateGoodsSprite();
                // The cost row is chosen by the card's color value. It gives the number of copies
                // (num) and a material pair: cost[0] is the item id and cost[1] is the amount.
                cost=BaseDataMgr.instance.GetDataById<SysCardCostVo>((uint)vo.color);

                int cardCount=Singleton<CardMode>.Instance.getGoodsCountInBag(id);
                // When group is 0, one copy in the bag is treated as the card being refined rather
                // than as material. That copy is removed from the count before it is compared with
                // num - 1.
                if (group == 0 && cardCount > 0)
                    cardCount--;
                consumeNum1.text = cardCount+"/" + (cost.num - 1);

                // For example, num 3 with 7 copies in group 0 gives a count of 6, leftCount 6 - 2
                // = 4, and refineNum1 = 1 + 4/3 = 2. A negative leftCount gives 0.
                int leftCount = cardCount - ((int)cost.num - 1);
                if (leftCount >= 0)
                {
                    refineNum1 = 1 + leftCount / 3;
                }
                else
                {
                    refineNum1 = 0;
                }
                consumeNumBg1.SetActive(true);

                consume2.setGoods(cost.cost[0]);
                consume2.updateGoodsSprite();
                updateMaterialNum();
                consumeNumBg2.SetActive(true);
            }


            // The current card is shown even when it cannot refine, after resetContent has cleared
            // the rest.
            item1.setGoods(id);
            item1.updateGoodsSprite();
            item1Name.text = item1.getItemColorName();

        }

        private void updateMaterialNum()
        {
            // Does nothing until a refinable card has set cost. Only the material, not the card
            // copies, decides notEnoughId.
            if (cost != null)
            {
                int materialCount = Singleton<CardMode>.Instance.getGoodsCountInBag(cost.cost[0]);
                consumeNum2.text = materialCount + "/" + cost.cost[1];

                if (materialCount < cost.cost[1])
                {
                    notEnoughId = cost.cost[0];

                    refineNum2 = 0;
                }
                else
                {
                    notEnoughId = 0;
                    // Integer division: 25 materials at 10 per refine gives 2.
                    refineNum2 = materialCount / (int)cost.cost[1];
                }

            }
        }

       
        /// <summary>
        /// These subscriptions are paired with the removals in OnRemove; a handler left out of
        /// either would stay attached to the CardMode singleton.
        /// </summary>
        protected override void OnRegiest()
        {
            Singleton<CardMode>.Instance.dataUpdatedWithParam += DataUpdateWithParam;
            Singleton<CardMode>.Instance.dataUpdated += DataUpdate;
        }
        protected override void OnRemove()
        {
            Singleton<CardMode>.Instance.dataUpdatedWithParam -= DataUpdateWithParam;
            Singleton<CardMode>.Instance.dataUpdated-= DataUpdate;
        }

        void DataUpdate(object sender, int code)
        {
            switch (code)
            {
                // Code 1 only refreshes the material count and shortage flag for the current cost;
                // other codes are ignored.
                case 1:
                    updateMaterialNum();
                    break;
            }
        }

        void DataUpdateWithParam(object sender, int code,object param)
        {
            switch (code)
            {
                // param must be a NewCardVo. The sub-rows that show the old card in that group are
                // relabeled with the new card, which is then selected.
                case 8:
                    NewCardVo vo=param as NewCardVo;
                    foreach (var item in subItems)
                    {
                        if (item.group == vo.groupId && item.id == vo.cardId)
                        {
                            item.setData(vo.newCardId, vo.groupId);
                        }
                    }
                    onSelectItem(vo.newCardId, vo.groupId);


                    // refineSelectId is set after onSelectItem, because onSelectItem may clear it
                    // to 0 through resetContent when the new card cannot refine further.
                    Singleton<CardMode>.Instance.refineSelectId = Singleton<CardMode>.Instance.findOIdByGoodsId(vo.newCardId);
                    checkHHHDs();
                    break;
                case 7:
                    
                    // Code 7 selects the new card with group 0, so no sub-row is highlighted and
                    // one bag copy is reserved in the count.
                    NewCardVo upgradeVo = param as NewCardVo;
                    onSelectItem(upgradeVo.newCardId);

                    Singleton<CardMode>.Instance.refineSelectId =Singleton<CardMode>.Instance.findOIdByGoodsId(upgradeVo.newCardId);

                    checkHHHDs();
                    break;
            }
        }

        /// <summary>
        /// Refreshes each group row's indicator from the current bag contents.
        /// </summary>
        private void checkHHHDs()
        {
            foreach (var item in types)
            {
                item.checkHHHD();
            }
        }

        
    }
}

/// <summary>
/// One card row in the expanded list. It stores the card id and group id that the panel matches
/// against its selection.
/// </summary>
public class GroupSubTypeItem : MonoBehaviour
{

    private CardRefinePanel panel;
    private UILabel label;
    private UIToggle tog;
    public uint id;
    public byte group;
    private UISprite slectBg;

    private UIWidgetContainer container;
    private bool isSelected;

    public void Init(CardRefinePanel panel)
    {
        this.panel = panel;
        label = NGUITools.FindInChild<UILabel>(this.gameObject, "name");
        slectBg = NGUITools.FindInChild<UISprite>(this.gameObject, "select");
        container = NGUITools.FindInChild<UIWidgetContainer>(this.gameObject);
        container.onClick = onSelect;
    }


    /// <summary>
    /// Select and unSelect touch the highlight only when the state actually changes.
    /// </summary>
    public void unSelect()
    {
        if (isSelected)
        {
            isSelected = false;
            slectBg.SetActive(isSelected);
        }
    }

    public void Select()
    {
        if (!isSelected)
        {
            isSelected = true;
            slectBg.SetActive(isSelected);
        }
    }

    private void onSelect(GameObject go)
    {
        // Clicking an already selected row sends nothing to the panel. A new pick fills the detail
        // area, then clears CardMode.refineSelectId, then marks the row.
        if (!isSelected)
        {
            panel.onSelectItem(id, group);
            Singleton<CardMode>.Instance.refineSelectId = 0;
        }
        Select();
    }

    public void setData(uint id, byte group)
    {
        SysItemVo vo=BaseDataMgr.instance.GetDataById<SysItemVo>(id);
        // The label shows the item name tinted by its color value.
        label.text = ColorUtils.GetEquipColor(vo.color, vo.name);
        this.id = id;
        this.group = group;
    }



}

/// <summary>
/// One card part row in the left menu. It toggles open or closed, turns its arrow to match, and
/// shows the hhhd object when any card in its group can be refined now.
/// </summary>
public class GroupTypeItem : MonoBehaviour
{

    private bool isSelected = false;
    private UILabel label;
    private GameObject arrow;
    private CardRefinePanel panel;
    public uint id;
    private Button btn;
    private UISprite selectSprite;
    private GameObject hhhd;

    public void Init(CardRefinePanel panel)
    {
        this.panel = panel;
        label = NGUITools.FindInChild<UILabel>(this.gameObject, "Label");
        arrow = NGUITools.FindChild(this.gameObject, "arrow");
        selectSprite = NGUITools.FindInChild<UISprite>(this.gameObject, "select");
        btn = NGUITools.FindInChild<Button>(this.gameObject);
        btn.onClick = onClick;
        hhhd = NGUITools.FindChild(this.gameObject, "hhhd");
    }

    public void unSelect()
    {
        if (isSelected)
        {
            isSelected = false;
            selectSprite.SetActive(isSelected);
            updateArrow();
        }

    }

    public void checkHHHD()
    {
        var group=Singleton<CardMode>.Instance.getGroup(id);
        // hhhd is hidden first and shown only if a match is found, so a missing group leaves it
        // hidden.
        hhhd.SetActive(false);
        if (group != null)
        {
            foreach (var item in group.list)
            {
                 var vo=BaseDataMgr.instance.GetDataById<SysItemVo>(item);
                uint nextCardId=uint.Parse(vo.other);
                // Cards with no next card are skipped.
                if(nextCardId==0)
                    continue;
                var cost = BaseDataMgr.instance.GetDataById<SysCardCostVo>((uint)vo.color);

                int cardCount = Singleton<CardMode>.Instance.getGoodsCountInBag(item);
                int materialCount = Singleton<CardMode>.Instance.getGoodsCountInBag(cost.cost[0]);

                
                // The loop stops at the first card that has at least num - 1 copies and enough
                // material. For example, num 3 with 2 copies and 10 of 10 materials shows the
                // indicator.
                if (cardCount >= cost.num - 1 && materialCount>=cost.cost[1])
                {
                    hhhd.SetActive(true);
                    break;
                }
            }

        }

    }


    private void updateArrow()
    {
        if (isSelected)
        {
            // Selected rows turn the arrow to 90 degrees and unselected rows to -90.
            arrow.transform.localEulerAngles = new Vector3(0, 0, 90);
        }
        else
        {
            arrow.transform.localEulerAngles = new Vector3(0, 0, -90);
        }
    }

    private void onClick(GameObject go)
    {
        // The row flips its own state before telling the panel, so onSelectType gets the new open
        // state. The panel then closes the other rows.
        isSelected = !isSelected;
        selectSprite.SetActive(isSelected);
        updateArrow();

        panel.onSelectType(this,isSelected);
    }

    public void setData(SysCardPartVo vo)
    {
        label.text=vo.name;
        // id must be set before checkHHHD, because the group lookup uses it.
        id = vo.id;
        checkHHHD();
    }

}
