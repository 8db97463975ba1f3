/*
 * Shows the player's own dig records as rows in a grid that the guild treasure window hosts. Init
 * wraps each grid child already in the prefab as a GuildTreasuresItem. Opening the view asks
 * GuildTreasureControl for the player's treasures and draws whatever GuildTreasureMode.MyList
 * holds now. DataUpdated redraws the rows whenever the mode raises UPDATE_MY_TREASURE. Update
 * forwards every frame to each row so its countdown ticks.
 */
using com.game.Public.Confirm;
using System;
using System.Collections.Generic;
using com.game.utils;
using UnityEngine;
using Com.Game.Module.Waiting;
using PCustomDataType;
using com.game.vo;
using com.game.module.test;

namespace com.game.module.GuildTreasures
{
    class GuildTreasureMyView : BaseView<GuildTreasureMyView>
    {
        private UIGrid grid;
        private List<GuildTreasuresItem> items;

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        protected override void Init()
        {
            items = new List<GuildTreasuresItem>();
            grid = FindInChild<UIGrid>("grid");
            for (int i = 0; i < grid.transform.childCount; i++)
            {
                // Rows are numbered from 1 in grid child order. Cloned rows later continue the
                // same numbering.
                GuildTreasuresItem cd = new GuildTreasuresItem(grid.transform.GetChild(i).gameObject, i + 1, GuildTreasuresType.My);
                items.Add(cd);
            }
        }

        protected override void HandleAfterOpenView()
        {
            // The cached list is drawn straight away, without waiting for the request to answer.
            Singleton<GuildTreasureControl>.Instance.GetMyTreasures();
            UpdateMyList();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GuildTreasureMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildTreasureMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            if (code == GuildTreasureMode.UPDATE_MY_TREASURE)
            {
                UpdateMyList();
            }
        }

        /// <summary>
        /// Puts records with a helper (helpId non-zero) first, then sorts by ascending remainTime.
        /// Example: helped 30s, unhelped 10s and helped 5s sort to helped 5s, helped 30s, unhelped
        /// 10s.
        /// </summary>
        private int Comparison(PDigTreasure l, PDigTreasure r)
        {
            int result = (r.helpId != 0).CompareTo(l.helpId != 0);			
			if (result == 0) {
				result = l.remainTime.CompareTo (r.remainTime);
			}
			return result;
        }

        private void UpdateMyList()
        {
            List<PDigTreasure> mylist = Singleton<GuildTreasureMode>.Instance.MyList;
            if (mylist == null) return;
            // Sorts the mode's list in place, so MyList itself is reordered.
            mylist.Sort(Comparison);
            // Runs to the larger of the record count and the row count. This adds rows for extra
            // records and also reaches leftover rows from an earlier, longer list.
            for (int i = 0; i < mylist.Count||i<items.Count; i++)
            {
                if (i >= items.Count)
                {
                    // Clones the first row as a template, so the grid must hold at least one child
                    // when Init runs.
                    GameObject go = NGUITools.AddChild(grid.gameObject, items[0].gameObject);
                    GuildTreasuresItem item = new GuildTreasuresItem(go, i + 1, GuildTreasuresType.My);
                    items.Add(item);
                }
                if (i < mylist.Count)
                {
                    PDigTreasure vo = mylist[i];
                    items[i].SetData(vo);
                }
                else
                {
                    // Rows past the record count are hidden rather than destroyed, so they can be
                    // reused on the next redraw.
                    items[i].gameObject.SetActive(false);
                }
                
            }
            grid.Reposition();
        }

        public void Show(bool isShow)
        {
            this.gameObject.SetActive(isShow);
            if (isShow)
                grid.Reposition();
        }

        public override void Update()
        {
            // items is null until Init has run.
            if (items != null)
                foreach (var item in items)
                {
                    item.Update();
                }
        }
    }
}
