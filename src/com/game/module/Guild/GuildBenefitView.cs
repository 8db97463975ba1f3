/*
 * Fills a scrolling grid with one row per entry of the guild list that GuildMode returns for type
 * 1u. Init wraps the grid's template row as the first item and hides it. Opening the view runs
 * UpdateBenefitItems, which clones the template for any missing rows and fills or hides each row.
 * A GuildMode update of UPDATE_GIFT_INFO reruns that full pass, while UPDATE_GUILD_MEMBERS2
 * refreshes only the visible row whose id is 2.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Module.Guild
{
    public class GuildBenefitView : com.game.module.test.BaseView<GuildBenefitView>
    {
        private UIGrid grid;

        private UIScrollView scrollView;

        /// <summary>
        /// Row wrappers in grid order; the first wraps the template itself and the rest wrap its
        /// clones, which stay for reuse.
        /// </summary>
        private List<GuildBenefitItem> itemList;

        private GameObject itemObj;

        public override com.game.module.test.ViewLayer layerType
        {
            get
            {
                return com.game.module.test.ViewLayer.NoneLayer;
            }
        }

        public GuildBenefitView()
        {
        }
        protected override void Init()
        {
            this.grid = base.FindInChild<UIGrid>("ScrolView/grid");
            this.scrollView = base.FindInChild<UIScrollView>("ScrolView");
            // Every grid reposition resets the scroll view's position.
            this.grid.onReposition = new UIGrid.OnReposition(this.scrollView.ResetPosition);
            this.itemList = new List<GuildBenefitItem>();
            this.itemObj = this.grid.transform.Find("item").gameObject;
            GuildBenefitItem guildBenefitItem = new GuildBenefitItem();
            guildBenefitItem.Init(this.itemObj);
            this.itemList.Add(guildBenefitItem);
            // Hidden until filled; clones copy this inactive state.
            this.itemObj.SetActive(false);
        }

        protected override void HandleAfterOpenView()
        {
            this.UpdateBenefitItems();
        }

        public override void RegisterUpdateHandler()
        {
            // Removal in CancelUpdateHandler matches this subscription by method and target.
            com.game.module.test.Singleton<GuildMode>.Instance.dataUpdated += new com.game.module.test.DataUpateHandler(this.UpdateWeekBenefitHandle);
        }

        public override void CancelUpdateHandler()
        {
            com.game.module.test.Singleton<GuildMode>.Instance.dataUpdated -= new com.game.module.test.DataUpateHandler(this.UpdateWeekBenefitHandle);
        }

        /// <summary>
        /// A gift update rebuilds every row, while the member update touches only the row with id 2
        /// and leaves the others as they were.
        /// </summary>
        private void UpdateWeekBenefitHandle(object sender, int type)
        {
            if (com.game.module.test.Singleton<GuildMode>.Instance.UPDATE_GIFT_INFO == type)
            {
                this.UpdateBenefitItems();
            }
            else if (com.game.module.test.Singleton<GuildMode>.Instance.UPDATE_GUILD_MEMBERS2 == type)
            {
                this.UpdateBenefitItem(2u);
            }
        }

        private void UpdateBenefitItems()
        {
            List<com.game.data.SysGuildListVo> guildListByType = com.game.module.test.Singleton<GuildMode>.Instance.GetGuildListByType(1u);
            if (guildListByType == null)
            {
                return;
            }
            int rowCount = this.itemList.Count;
            int entryCount = guildListByType.Count;
            // Clones only the shortfall: 2 rows and 6 entries add 4; zero entries add none, and
            // the next loop hides every row.
            for (int i = 0; i < entryCount - rowCount; i++)
            {
                GameObject rowObject = UnityEngine.Object.Instantiate<GameObject>(this.itemObj);
                GuildBenefitItem guildBenefitItem = new GuildBenefitItem();
                guildBenefitItem.Init(rowObject);
                rowObject.gameObject.name = this.itemObj.gameObject.name;
                rowObject.transform.parent = this.itemObj.transform.parent.transform;
                rowObject.transform.localPosition = Vector3.zero;
                rowObject.transform.localRotation = Quaternion.identity;
                rowObject.transform.localScale = Vector3.one;
                NGUITools.SetLayer(rowObject, LayerMask.NameToLayer("NGUI"));
                this.itemList.Add(guildBenefitItem);
            }
            // Rows beyond the entries are hidden, not destroyed, so a longer list later reuses
            // them.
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

        private void UpdateBenefitItem(uint Id)
        {
            com.game.data.SysGuildListVo dataById = com.game.manager.BaseDataMgr.instance.GetDataById<com.game.data.SysGuildListVo>(Id);
            for (int i = 0; i < this.itemList.Count; i++)
            {
                // Only the first visible row with a matching memberInfo id is refreshed, using the
                // config row for Id.
                if ((long)((ulong)Id) == this.itemList[i].memberInfo.id && this.itemList[i].guildMemberGameObejct.activeSelf)
                {
                    this.itemList[i].SetInfo(dataById);
                    break;
                }
            }
        }
    }

}
