/*
 * Shows the goods a gift bag contains as a scrolling list of icons with coloured names.
 * OpenView(id) first turns the bag's table row into a list of goods ids and only then opens the
 * view. Once the view is open, HandleAfterOpenView fills the grid from that list, so the list must
 * be set before base.OpenView runs. Grid rows are children named by their index, and they are
 * reused, cloned from the template row or hidden as the list grows or shrinks.
 */
using com.game.utils;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Preview
{
    using global::com.game.vo;
    using global::com.game.manager;
    using global::com.game.data;
    using System.Collections.Generic;
    using global::com.game.module.test;
    using global::com.game.consts;

    public class GiftBagPreviewView : BaseView<GiftBagPreviewView>
    {

        private UIGrid grid;
        private UIScrollView scrollView;
        private GameObject item;
        private List<uint> list_IdAndCounts;

        public override string url
        {
            get{return "UI/Preview/GiftBagPreviewView.assetbundle";}
        }

        public override bool isDestroy
        {
            get {return true;}
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopLayer;
            }
        }

        protected override void Init()
        {
            grid = FindInChild<UIGrid>("items");
            scrollView = FindInChild<UIScrollView>("items");
            item = FindChild("items/0");
            // The template row's icon gets its ItemContainer here, so every row later cloned from
            // it already carries one for setInfo to find.
            item.FindChild("icon").AddMissingComponent<ItemContainer>().initContainer();
            FindInChild<Button>("btnClose").onClick = delegate(GameObject o)
            {
                CloseView();
            };
        }

        protected override void HandleAfterOpenView()
        {
            updateItems();
        }

        public void OpenView(uint id)
        {
            list_IdAndCounts = getGoodsAndEquipList(id);
            if (list_IdAndCounts == null) return;
            base.OpenView();
        }

        private void updateItems()
        {
            int listCount = list_IdAndCounts.Count;
            int childCount = grid.transform.childCount;
            // Walks the larger of the list size and the child count, so one pass both fills rows
            // and hides leftovers. With 5 goods and 2 children, rows 0–1 are reused and rows 2–4
            // are cloned. With 3 goods and 5 children, rows 3 and 4 are hidden.
            int count = listCount > childCount ? listCount : childCount;
            GameObject model = item;
            GameObject parent = grid.gameObject;
            for (int i = 0; i < count; i++)
            {
                if (i + 1 > childCount)
                {
                    // Index 0 uses the template itself instead of a clone. Later rows are cloned
                    // from it and named by index, so the FindChild(i + "") lookups on the next
                    // open find them.
                    if (i != 0)
                    {
                        model = parent.AddChild(item);
                    }
                    model.name = i + "";
                    setInfo(model, list_IdAndCounts[i]);
                }
                else if (i + 1 > listCount)
                {
                    parent.FindChild(i + "").SetActive(false);
                }
                else
                {
                    setInfo(parent.FindChild(i + ""), list_IdAndCounts[i]);
                }
            }
            grid.Reposition();
            scrollView.ResetPosition();
        }

        private void setInfo(GameObject go, uint goodsId)
        {
            go.SetActive(true);
            var icon = go.FindInChild<ItemContainer>("icon");
            icon.setGoods(goodsId);
            // Each row shows a fixed count of one, whatever the bag holds.
            icon.setItemCount(1, true, false);
            icon.updateGoodsSprite();//资源未下载完成的情况下,通过itemContainer加载的图片不显示,这里需要刷新一下
            string name, colorStr;
            GoodsConst.GetNameColor(goodsId, out name, out colorStr);
            go.FindInChild<UILabel>("name").text = ColorUtils.GetColorText(colorStr, name);
        }

        /// <summary>
        /// 处理装备表和物品表
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private List<uint> getGoodsAndEquipList(uint id)
        {
	        List<uint> showGoods = new List<uint>();

	        // 获取礼包奖励物品列表
	        SysItemVo VO = BaseDataMgr.instance.GetDataById<SysItemVo>(id);
	        string trumpBoxGoodsStr = VO.show;
            int[]trumpBoxGoods;
	        // Subtype 5 bags hold one goods group per job in show. With at least three groups, the
	        // player's job picks the group (job 2 takes the second); otherwise the first group is
	        // used for every job.
	        if (VO.subtype == 5)
	        {
		        string[] goodsStr = StringUtils.GetValueListFromString2(trumpBoxGoodsStr);

		        // 跟据用户的职业获得对应的物品
		        trumpBoxGoods = StringUtils.GetArrayStringToInt(goodsStr[(goodsStr.Length >= 3) ? MeVo.instance.job - 1 : 0]);
	        }
	        else
	        {
		        trumpBoxGoods = StringUtils.GetArrayStringToInt(trumpBoxGoodsStr);
	        }


            for (int i = 0; i < trumpBoxGoods.Length; i++)
            {
                showGoods.Add((uint)trumpBoxGoods[i]);
                
            }

	        return showGoods;
        }

        private int CompareListSortFunc(uint left, uint right)
        {
            return 0;
        }

        public class GiftBagPreviewVo
        {
            public uint id;
            public uint count;
            public uint grade;
        }
    }

}
