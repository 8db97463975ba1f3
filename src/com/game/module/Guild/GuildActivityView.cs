/*
 * Fills a scrolling grid with one row per entry of the guild list that GuildMode returns for type
 * 2u. Init wraps the grid's template row as the first item and hides it. Each time the view opens,
 * UpdateActivityItems clones that template for any missing rows and fills or hides every row. A
 * GuildMode update carrying UPDATE_LUCK_DICE refreshes only the row whose id is 7. Rows are reused
 * and never destroyed here, so itemList only grows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Module.Guild
{
    public class GuildActivityView : com.game.module.test.BaseView<GuildActivityView>
    {
        private UIGrid grid;

        private UIScrollView scrollView;

        /// <summary>
        /// Row wrappers in grid order; index 0 wraps the template object itself and later entries
        /// wrap its clones.
        /// </summary>
        private List<GuildActivityItem> itemList;

        private GameObject itemObj;

        public override com.game.module.test.ViewLayer layerType
        {
            get
            {
                return com.game.module.test.ViewLayer.NoneLayer;
            }
        }

        public GuildActivityView()
        {
        }
        protected override void Init()
        {
            this.grid = base.FindInChild<UIGrid>("ScrolView/grid");
            this.scrollView = base.FindInChild<UIScrollView>("ScrolView");
            // Each grid reposition snaps the scroll view back to its start position, so a rebuilt
            // list is shown from the top.
            this.grid.onReposition = new UIGrid.OnReposition(this.scrollView.ResetPosition);
            this.itemList = new List<GuildActivityItem>();
            this.itemObj = this.grid.transform.Find("item").gameObject;
            GuildActivityItem guildActivityItem = new GuildActivityItem();
            guildActivityItem.Init(this.itemObj);
            this.itemList.Add(guildActivityItem);
            // The template stays hidden until it is filled, and clones made later copy this
            // inactive state.
            this.itemObj.SetActive(false);
        }

        protected override void HandleAfterOpenView()
        {
            this.UpdateActivityItems();
        }

        public override void RegisterUpdateHandler()
        {
            // Paired with CancelUpdateHandler: removing a new delegate for the same method and
            // target unsubscribes it, so the view stops reacting once cancelled.
            com.game.module.test.Singleton<GuildMode>.Instance.dataUpdated += new com.game.module.test.DataUpateHandler(this.UpdateLuckDiceHandle);
        }

        public override void CancelUpdateHandler()
        {
            com.game.module.test.Singleton<GuildMode>.Instance.dataUpdated -= new com.game.module.test.DataUpateHandler(this.UpdateLuckDiceHandle);
        }

        private void UpdateLuckDiceHandle(object sender, int type)
        {
            if (com.game.module.test.Singleton<GuildMode>.Instance.UPDATE_LUCK_DICE == type)
            {
                this.UpdateActivityItem(7u);
            }
        }

        private void UpdateActivityItems()
        {
            List<com.game.data.SysGuildListVo> guildListByType = com.game.module.test.Singleton<GuildMode>.Instance.GetGuildListByType(2u);
            if (guildListByType == null)
            {
                return;
            }
            // Only the shortfall is cloned. With 1 row and 4 entries the loop adds 3 rows; with as
            // many or more rows than entries it adds none.
            int rowCount = this.itemList.Count;
            int entryCount = guildListByType.Count;
            for (int i = 0; i < entryCount - rowCount; i++)
            {
                GameObject rowObject = UnityEngine.Object.Instantiate<GameObject>(this.itemObj);
                GuildActivityItem guildActivityItem = new GuildActivityItem();
                guildActivityItem.Init(rowObject);
                rowObject.gameObject.name = this.itemObj.gameObject.name;
                rowObject.transform.parent = this.itemObj.transform.parent.transform;
                rowObject.transform.localPosition = Vector3.zero;
                rowObject.transform.localRotation = Quaternion.identity;
                rowObject.transform.localScale = Vector3.one;
                NGUITools.SetLayer(rowObject, LayerMask.NameToLayer("NGUI"));
                this.itemList.Add(guildActivityItem);
            }
            // Rows past the entry count are hidden rather than destroyed. For example, 5 rows and
            // 3 entries fill rows 0 to 2 and hide rows 3 and 4.
            for (int j = 0; j < this.itemList.Count; j++)
            {
                if (j < entryCount)
                {
                    this.itemList[j].SetInfo(guildListByType[j]);
                }
                else
                {
                    this.itemList[j].guildMemberGameObejct.SetActive(false);
                }
            }
            this.grid.Reposition();
        }

        private void UpdateActivityItem(uint Id)
        {
            // Refreshes just the first visible row whose memberInfo id equals Id, using the config
            // row for that id; if no visible row matches, nothing changes.
            com.game.data.SysGuildListVo dataById = com.game.manager.BaseDataMgr.instance.GetDataById<com.game.data.SysGuildListVo>(Id);
            for (int i = 0; i < this.itemList.Count; i++)
            {
                if ((long)((ulong)Id) == this.itemList[i].memberInfo.id && this.itemList[i].guildMemberGameObejct.activeSelf)
                {
                    this.itemList[i].SetInfo(dataById);
                    break;
                }
            }
        }
    }

}
