/*
 * Lists wardrobe suits in a scrolling grid each time the view opens: suits ClosetMode reports as
 * active come first in active style, then every other suit of the player's job in gray. Grid
 * children are reused by position and cloned from the template child only when more are needed,
 * and children left over from an earlier, longer list stay hidden. The view is kept rather than
 * destroyed, so the grid is rebuilt on each open.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using Com.Game.Module.Manager;
using com.game.module.test;
using com.game.vo;
using com.game.consts;
using UnityEngine;

namespace Com.Game.Module.Closet
{
    class ClosetSuitView : BaseView<ClosetSuitView>
    {
        GameObject gridItemTemplate;
        UIScrollView scrollView;
        UIGrid grid;

        public override com.game.module.test.ViewLayer layerType
        {
            get { return com.game.module.test.ViewLayer.TopLayer; }
        }

        public override com.game.module.test.ViewType viewType { get { return com.game.module.test.ViewType.CityView; } }

        public override bool isDestroy { get { return false; } }

        protected override void Init()
        {
            FindInChild<Button>("window/btn_close").onClick = e =>
            {
                CloseView();
            };
            scrollView = FindInChild<UIScrollView>("window/ScrollView");
            grid = FindInChild<UIGrid>("window/ScrollView/Grid");
            // The template is the child named 1; it is also the first row reused and renamed.
            gridItemTemplate = grid.transform.Find("1").gameObject;
        }

        protected override void HandleAfterOpenView()
        {
            ShowGrid();
        }

        private void ShowGrid(bool resetScrollView = true)
        {
            List<SysWardrobeSuit> activeList = Singleton<ClosetMode>.Instance.GetActiveSuit();

            int index;
            // Hiding every child first keeps rows beyond the new list hidden.
            for (index = 0; index < grid.transform.childCount; index++)
            {
                grid.transform.GetChild(index).gameObject.SetActive(false);
            }
            for (index = 0; index < activeList.Count; index++)
            {
                setGridItem(index, activeList[index], true);
            }
            // index carries on from the active count, so inactive suits follow them; e.g. 2 active
            // suits put the first inactive one at position 2. Suits of other jobs and suits
            // already listed as active are skipped.
            foreach (SysWardrobeSuit sysSuit in BaseDataMgr.instance.GetDicByType<SysWardrobeSuit>().Values)
            {
                if (sysSuit.job != MeVo.instance.job || activeList.Find(y => y.id == sysSuit.id) != null)
                {
                    continue;
                }
                setGridItem(index++, sysSuit);
            }

            grid.Reposition();
            if (resetScrollView)
            {
                scrollView.ResetPosition();
            }
        }

        /// <summary>
        /// Fills one row and names it after the suit id; item slots 1 to form.Length get the pieces
        /// in order, pieces the player lacks are grayed in inactive suits, and bg2 shows only for
        /// active ones.
        /// </summary>
        private void setGridItem(int index, SysWardrobeSuit sysSuit, bool active = false)
        {
            GameObject gridItem;
            if (index < grid.transform.childCount)
            {
                gridItem = grid.transform.GetChild(index).gameObject;
            }
            else
            {
                gridItem = NGUITools.AddChild(grid.gameObject, gridItemTemplate);
            }
            gridItem.SetActive(true);
            gridItem.name = sysSuit.id.ToString();

            UILabel txtName = NGUITools.FindInChild<UILabel>(gridItem, "name");
            txtName.text = Singleton<ClosetMode>.Instance.GetClosetName(sysSuit.name) + (active ? string.Format("[279800]{0}[-]", LanguageManager.GetWord("ClosetSuitView_100")) : string.Format("[7c7c7c]{0}[-]", LanguageManager.GetWord("ClosetSuitView_200")));

            UILabel txtEffect = NGUITools.FindInChild<UILabel>(gridItem, "effect");
            txtEffect.text = string.Format(active ? "[ff7000]{0}[-]" : "[7c7c7c]{0}[-]", Singleton<ClosetMode>.Instance.GetSuitEffectDesc(sysSuit));

            for (int i = 0; i < sysSuit.form.Length; i++)
            {
                GameObject itemGo = NGUITools.FindChild(gridItem, "items/" + (i + 1));
                Singleton<ItemManager>.Instance.InitItem(itemGo, sysSuit.form[i], ItemType.Wardrobe);
                if (!active && Singleton<ClosetMode>.Instance.getMyWardrobe(sysSuit.form[i]) == null)
                {
                    UISprite icon = NGUITools.FindInChild<UISprite>(itemGo, "icon");
                    icon.IsGray = true;
                }
            }

            NGUITools.FindChild(gridItem, "bg2").SetActive(active);
        }
    }
}
