/*
 * Builds a popup listing the attribute stages of one card group, starting at the group's current
 * stage. OpenView stores the group id and click position, and after the view opens
 * HandleAfterOpenView moves it to the TopUI layer and calls updateData. updateData reads the
 * group's config and the player's group state from CardMode, then fills a reusable pool of
 * AttrItem rows, cloning the template row as needed and stacking them downward. Each AttrItem
 * formats its name, state and two attribute blocks, then records its own height, which the parent
 * uses to place the next row.
 */
using Com.Game.Module.Card;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using System.Collections.Generic;
using UnityEngine;

public class CardGroupTipsView : BaseView<CardGroupTipsView>
{
    public  Button btn_close;
    private UILabel groupName;
    private UILabel groupState;
    private List<AttrItem> items;
    private GameObject template;
    /// <summary>
    /// Kept between OpenView and HandleAfterOpenView, because the rows are only filled after the
    /// view has opened.
    /// </summary>
    private uint groupId;


    public override string url
    {
        get { return "UI/Card/CardGroupTipsView.assetbundle"; }
    }

    public override ViewLayer layerType
    {
        get { return ViewLayer.TopUILabyer; }
    }

    public override bool IsAdaptive
    {
        get { return true; }
    }

    public override ShowTweenType isShowTween
    {
        get { return ShowTweenType.SCALE; }
    }

    public override bool isDestroy
    {
        get { return true; }
    }

    protected override void Init()
    {
        items = new List<AttrItem>();
        // The template row is both the first pooled row and the source for every clone.
        template = FindChild("panel/item1");
        btn_close = this.FindInChild<Button>("btn_close");
        btn_close.onClick = delegate(GameObject e) { CloseView(); };
    }

    /// <summary>
    /// The id must exist in the SysCardPartVo config, because updateData dereferences the lookup
    /// result without a null check.
    /// </summary>
    public void OpenView(uint groupId, float x, float y)
    {
        this.groupId = groupId;
        SetClickWorldPos(x, y);
        // The id is stored before opening so that HandleAfterOpenView can read it.
        OpenView();
    }

    protected override void HandleAfterOpenView()
    {
        SetToLayerTopUI();
        updateData(groupId);
    }

    private void updateData(uint groupId)
    {
        var partVo = BaseDataMgr.instance.GetDataById<SysCardPartVo>(groupId);
        var len = partVo.attr.Length;
        // Stays -1 when there is no group info or the player has no such group; rows then start at
        // stage 0 and no row is marked current.
        int index = -1;
        var isActive = false;
        if (Singleton<CardMode>.Instance.groupInfo != null)
        {
            PCustomDataType.PCardGroup group = Singleton<CardMode>.Instance.groupInfo.list.Find(o => o.id == groupId);
            if (group != null)
            {
                index = Singleton<CardMode>.Instance.getGroupAttrIndex(group);
                isActive = group.state == 1;
            }
        }
        // The first part's big_icon is the base number; each row adds its stage index to it to get
        // its phase prefix.
        int icon = BaseDataMgr.instance.GetDataById<SysItemVo>(partVo.part[0]).big_icon;

        // Example: with 5 stages and index 2, curIndex is 2, so the loop draws 3 rows for stages
        // 2, 3 and 4, and only the first is flagged as current.
        var curIndex = index < 0 ? 0 : index;
        var activedAttrNum = len;
        AttrItem item = null;
        float x = template.transform.localPosition.x, y = template.transform.localPosition.y;
        for (int rowIndex = 0, length = (activedAttrNum - curIndex); rowIndex < length; rowIndex++)
        {
            if (items.Count > rowIndex)
            {
                item = items[rowIndex];
                item.gameObject.SetActive(true);
            }
            else
            {
                // Row 0 puts the component on the template itself; later rows clone the template
                // under the same parent.
                item = rowIndex == 0
                    ? NGUITools.AddMissingComponent<AttrItem>(template)
                    : NGUITools.AddMissingComponent<AttrItem>(
                        NGUITools.AddChild(template.transform.parent.gameObject, template));
                item.Init();
                items.Add(item);
            }
            var stageIndex = curIndex + rowIndex;
            // item.updateData must run before the y step below, because it is what sets
            // item.height for this row.
            item.updateData(partVo.attr[stageIndex], partVo.attr_use[stageIndex], index == stageIndex, isActive, icon + stageIndex, partVo.name);
            Vector3 pos = item.gameObject.transform.localPosition;
            // Every row is placed at the template's x, and each following row sits lower by the
            // height of the row above.
            pos.y = y;
            pos.x = x;
            item.gameObject.transform.localPosition = pos;
            y -= item.height;
        }
        // Pooled rows at positions from the stage count onward are deactivated, so rows left over
        // from an earlier, longer group do not stay visible.
        for (int i = activedAttrNum; i < items.Count; i++)
        {
            items[i].gameObject.SetActive(false);
        }
    }

    protected void SetToLayerTopUI()
    {
        // NGUITools.SetLayer applies the layer to the whole hierarchy, so child widgets render on
        // TopUI as well.
        NGUITools.SetLayer(gameObject, LayerMask.NameToLayer("TopUI"));
    }

    private class AttrItem : MonoBehaviour
    {
        private UILabel groupName;
        private UILabel groupState;
        private UILabel attr1left;
        private UILabel attr1right;
        private UILabel attr2Left;
        private UILabel attr2right;
        private UILabel title1, title2;
        private Transform attrItem2;
        private Transform attrItem1;
        /// <summary>
        /// Filled in by updateData; the parent reads it to place the next row.
        /// </summary>
        public float height = 0;

        public void Init()
        {
            groupName = NGUITools.FindInChild<UILabel>(gameObject, "name");
            groupState = NGUITools.FindInChild<UILabel>(gameObject, "state");
            attrItem1 = NGUITools.FindInChild<Transform>(gameObject, "attr1");
            attr1left = NGUITools.FindInChild<UILabel>(gameObject, "attr1/lab_value1");
            attr1right = NGUITools.FindInChild<UILabel>(gameObject, "attr1/lab_value2");
            attr2Left = NGUITools.FindInChild<UILabel>(gameObject, "attr2/lab_value1");
            attr2right = NGUITools.FindInChild<UILabel>(gameObject, "attr2/lab_value2");
            attrItem2 = NGUITools.FindInChild<Transform>(gameObject, "attr2");
            title1 = NGUITools.FindInChild<UILabel>(gameObject, "attr1/title");
            title2 = NGUITools.FindInChild<UILabel>(gameObject, "attr2/title");
        }

        /// <summary>
        /// attr1 and attr2 feed the upper and lower blocks; isActived marks the current stage, and
        /// isUsed adds the extra state word that is shown only on that stage.
        /// </summary>
        public void updateData(uint[][] attr1, uint[][] attr2, bool isActived, bool isUsed, int phase, string name)
        {
            name = phase + LanguageManager.GetWord("CardGroupTipsView_100") + name;
            string namestate = null;
            if (isActived)
            {
                namestate = string.Format("[279800]{0}[-]", LanguageManager.GetWord("CardGroupTipsView_200"));
                if (isUsed)
                {
                    namestate += string.Format("[279800]{0}[-]", LanguageManager.GetWord("CardGroupTipsView_300"));
                }
                else
                {
                    namestate += string.Format("[FFFFFF]{0}[-]", LanguageManager.GetWord("CardGroupTipsView_400"));
                }
                title1.color = title2.color = ColorConst.WHITE_COLOR;
            }
            else
            {
                // Inactive stages gray the titles and wrap the name and state in the gray color
                // tag.
                title1.color = title2.color = ColorConst.GRAY_COLOR;
                name = string.Format("[7c7c7c]{0}[-]", name);
                namestate = string.Format("[7c7c7c]{0}[-]", LanguageManager.GetWord("CardGroupTipsView_500"));
            }
            groupState.text = namestate;
            groupName.text = name;
            string colorStr = isActived ? "[FFFFFF]{0}[-]" : "[7c7c7c]{0}[-]";
            // getPropDes returns two strings that fill the left and right value labels.
            string[] value = Singleton<CardMode>.Instance.getPropDes(attr1, false, colorStr);
            attr1left.text = value[0];
            attr1right.text = value[1];
            // Example: attrItem1.y -40, label y -10, label height 50 give -100, so the attr2 block
            // is placed at -110, 10 units below the first block.
            float offset = attrItem1.localPosition.y + attr1left.gameObject.transform.localPosition.y -
                           attr1left.height;
            Vector3 attrPos1 = attrItem2.localPosition;
            attrPos1.y = offset - 10;
            attrItem2.localPosition = attrPos1;
            value = Singleton<CardMode>.Instance.getPropDes(attr2, false, colorStr);
            attr2Left.text = value[0];
            attr2right.text = value[1];
            float groupPosy = groupName.transform.localPosition.y;
            // Example: attrItem1.y -40, name y 0, attrItem2.y -110, attr2Left.y -10, height 50
            // gives -40 + 120 + 50 + 10 = 140.
            height = attrItem1.localPosition.y + groupPosy -
                     (attrItem2.localPosition.y + attr2Left.transform.localPosition.y) + attr2Left.height + 10;
        }
    }
}
