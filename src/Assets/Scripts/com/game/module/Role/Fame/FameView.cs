/*
 * Shows the player's fame points, current title and progress toward the next title, plus a
 * scrollable list of every title with the attribute bonuses it grants. Init binds the widgets
 * once. Each open reloads the fame table, builds the list items only while the item list is empty,
 * then refreshes the points and title displays. While the view is registered, FameModel update
 * codes pick which of the two refresh methods runs. The level-up button sends a request to
 * FameModel.
 */
using Assets.Scripts.com.game.consts;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Manager;
using com.game.Public;
using com.game.Public.Rules;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Role.Fame
{
    public class FameView : BaseView<FameView>
    {
        public override int panelID
        {
            get { return 180; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        private UILabel curFameTxt;
        private UILabel nextFameTxt;
        private UILabel exp_planTxt;
        private UILabel curTitleTxt;
        private UISprite curTitleIcon;
        private Button btn_up;
        private Button btn_left;
        private Button btn_right;
        private UISlider exp_slider;

        private UIScrollView scrollView;
        private UIGrid grid;
        private GameObject fameItem;
        private UIArrowScrollMove ScrollArrow;
        private ItemAsynCreater itemCreat;

        private List<GameObject> itemList = new List<GameObject>();
        private Dictionary<uint, object> dictFameVo;

        /// <summary>
        /// Dark gray text color for titles not yet reached; white marks reached ones.
        /// </summary>
        private Color gray = new Color(0x46 / 255f, 0x46 / 255f, 0x46 / 255f);
        private Color white = new Color(1f, 1f, 1f);

        protected override void Init()
        {
            // Opens the rules window with the same number that panelID returns.
            FindInChild<UIWidgetContainer>("rule").onClick =
                o => RulesView.instance.ShowWindow(180, null);

            curFameTxt = FindInChild<UILabel>("top/fameValue");
            nextFameTxt = FindInChild<UILabel>("top/nextTxt");
            curTitleTxt = FindInChild<UILabel>("top/tetleTxt");
            curTitleIcon = FindInChild<UISprite>("top/titleIcon");
            FindInChild<UISprite>("top/Sprite").atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            curTitleIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("TitleIcon");

            btn_up = FindInChild<Button>("top/btn_up");
            btn_up.onClick = btn_upClick;
            exp_slider = FindInChild<UISlider>("top/exp_progress");
            exp_planTxt = FindInChild<UILabel>("top/exp_progress/value");

            scrollView = FindInChild<UIScrollView>("list");
            itemCreat = FindChild("list/grid").AddMissingComponent<ItemAsynCreater>();
            ScrollArrow = FindChild("arrow").AddMissingComponent<UIArrowScrollMove>().Init(scrollView.gameObject, itemCreat);
            grid = FindInChild<UIGrid>("list/grid");
            fameItem = FindChild("list/grid/item");
            // The item is only a template that updateFameInfo clones, so it stays hidden.
            fameItem.SetActive(false);
        }

        protected override void HandleAfterOpenView()
        {
            dictFameVo = BaseDataMgr.instance.GetDicByType<SysfameVo>();

            // Items are built only while itemList is empty, either on the first open or after
            // Clear, so reopening the view does not duplicate them.
            if (itemList.Count == 0)
            {
                updateFameInfo();
            }
            updateFameData();
            updateFameLvlInfo();
        }

        /// <summary>
        /// Clones the template once per fame entry in the dictionary's enumeration order and names
        /// each clone after its key. It then hands the finished list to the async creator, which
        /// the scroll arrow also uses.
        /// </summary>
        private void updateFameInfo()
        {
            foreach (KeyValuePair<uint, object> keyValuePair in dictFameVo)
            {
                GameObject item = NGUITools.AddChild(grid.gameObject, fameItem);
                itemList.Add(item);
                item.SetActive(true);
                item.name = keyValuePair.Key.ToString();
                this.setItemData(item, keyValuePair.Value as SysfameVo);
            }

            itemCreat.itemList = itemList;
            scrollView.ResetPosition();
        }

        /// <summary>
        /// Refreshes the title visuals from MeVo.FameTitleId, which counts titles already earned,
        /// with 0 meaning none.
        /// </summary>
        private void updateFameLvlInfo(bool isDataUpdate=false)
        {
            if (dictFameVo != null)
            {
                byte lvl = MeVo.instance.FameTitleId;

                //更新头像灰度显示
                for (int i = 0; i < itemList.Count; i++)
                {
                    // Items with an index below the title id count as earned. For example, with
                    // lvl 3, items 0 to 2 stay in color and items 3 onward turn gray.
                    if (i >= lvl)
                    {
                        UISprite[] sprite = itemList[i].GetComponentsInChildren<UISprite>();
                        for (int j = 0; j < sprite.Length; j++)
                        {
                            sprite[j].IsGray = true;
                        }
                        itemList[i].GetComponentInChildren<UILabel>().color = this.gray;
                    }
                    else
                    {
                        UISprite[] sprite = itemList[i].GetComponentsInChildren<UISprite>();
                        for (int j = 0; j < sprite.Length; j++)
                        {
                            sprite[j].IsGray = false;
                        }
                        itemList[i].GetComponentInChildren<UILabel>().color = this.white;
                    }
                }
                uint lvlId = lvl + 1u;

                ScrollArrow.AutoMoveAppointedPosion(lvl);

                // With no title yet, the text label stands in for the icon, because dictFameVo
                // holds no entry for key 0.
                if (lvl != 0)
                {
                    SysfameVo sysfameVo1 = dictFameVo[lvl] as SysfameVo;
                    NGUITools.SetActive(curTitleIcon, true);
                    curTitleIcon.spriteName = sysfameVo1.res_id.ToString();
                    curTitleIcon.MakePixelPerfect();
                    NGUITools.SetActive(curTitleTxt, false);
                }
                else
                {
                    NGUITools.SetActive(curTitleIcon, false);
                    NGUITools.SetActive(curTitleTxt, true);
                }


                // At the last title there is no next entry. Returning here keeps the lookup below
                // from running with lvl + 1 as the key.
                if (lvl == dictFameVo.Count)
                {
                    NGUITools.SetActive(nextFameTxt, false);
                    btn_up.SetActive(false);
                    return;
                }
                SysfameVo sysfameVo = dictFameVo[lvlId] as SysfameVo;
                nextFameTxt.text = sysfameVo.title_name;
            }

        }


        /// <summary>
        /// Updates the point label and the progress bar toward the next title's fame requirement.
        /// </summary>
        private void updateFameData()
        {
            curFameTxt.text = Singleton<FameModel>.Instance.MyPoint.ToString();
            if (dictFameVo != null)
            {
                // At the maximum title the bar is shown full with a fixed caption, and the
                // requirement lookup is skipped.
                if (MeVo.instance.FameTitleId == dictFameVo.Count)
                {
                    exp_slider.value = 1;
                    exp_planTxt.text = LanguageManager.GetWord("FameView_100");
                    return;
                }
                // Looks up the next title by id + 1, truncated to a byte before it is widened to
                // the uint key.
                var sysfameVo = dictFameVo[(uint)(byte)(MeVo.instance.FameTitleId + 1)] as SysfameVo;
                // For example, 150 points against a requirement of 300 gives 0.5, and zero points
                // short-circuit to 0.
                exp_slider.value = Singleton<FameModel>.Instance.MyPoint == 0 ? 0 : (float)Singleton<FameModel>.Instance.MyPoint / sysfameVo.fame;
                // The level-up button is enabled only when the bar reads exactly 1.
                btn_up.isEnabled = exp_slider.value == 1;
                exp_planTxt.text = Singleton<FameModel>.Instance.MyPoint.ToString() + "/" + sysfameVo.fame.ToString();
            }
        }

        /// <summary>
        /// Fills one list item with the title icon and a label listing the title's attribute
        /// bonuses.
        /// </summary>
        private void setItemData(GameObject item, SysfameVo vo)
        {
            UISprite Icon = NGUITools.FindInChild<UISprite>(item, "txt");
            Icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("TitleIcon");
            Icon.spriteName = vo.res_id.ToString();
            Icon.MakePixelPerfect();
            string attrText = string.Empty;
            string key = string.Empty;
            string s = string.Empty;
            // Each att row holds a property id at index 0 and its value at index 1. Each row
            // becomes a colored "name: value" line, followed by a blank line.
            for (int index = 0; index < vo.att.Length; ++index)
            {
                key = PlayerConst.getPropertyNameById((PropertyConst) (int) vo.att[index][0], false);
                s = vo.att[index][1].ToString();
                attrText = attrText + ColorConst.Color2Text(key + ": ") + ColorConst.Color1Text(s) + "\n\n";
            }
            NGUITools.FindInChild<UILabel>(item, "desc").text = attrText;
        }

        /// <summary>
        /// Subscribes to FameModel so that DataUpdated can refresh the view. CancelUpdateHandler
        /// removes the same handler.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<FameModel>.Instance.dataUpdated +=
                DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<FameModel>.Instance.dataUpdated -=
                DataUpdated;
        }

        /// <summary>
        /// Code 1 refreshes points and progress, and code 2 refreshes the title visuals. Any other
        /// code is ignored.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            switch (code)
            {
                case 1:
                    updateFameData();
                    break;
                case 2:
                    updateFameLvlInfo(true);
                    break;
            }
        }

        public override void Clear()
        {
            // Emptying the list makes the next HandleAfterOpenView build the items again.
            itemList.Clear();
            base.Clear();
        }

        private static UIWidgetContainer.VoidDelegate cbj;
        private bool isCloneItem;

        /// <summary>
        /// Only sends the level-up request. The display changes only when FameModel later raises
        /// dataUpdated.
        /// </summary>
        private void btn_upClick(GameObject go)
        {
            Singleton<FameModel>.Instance.request84_2LvlUp();
        }
    }
}
