/*
 * Displays a weekly activity timetable: one row per SysWeekActivityVo, with a time cell from the
 * row's id followed by seven day cells. Each row is a WeekItem wrapping a clone of a template row,
 * and each cell is an Item that picks its background sprite and label colour. Today's column and
 * the row whose time window holds the current server time are highlighted, using a server-time
 * snapshot kept in WeekItem's static fields. After the grid repositions, setPos scrolls so that
 * row is in view.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.data;
using com.game.manager;
using com.game.utils;
using com.game.consts;
using com.game.module.test;
using com.game.module.SystemData;
using Object = UnityEngine.Object;

namespace Assets.Scripts.com.game.module.Week
{
    class WeekView : BaseView<WeekView>
    {
        private List<SysWeekActivityVo> listVos;
        private List<WeekItem> listWeekItems = new List<WeekItem>();
        private UIGrid gridItems;
        private UIScrollView svItems;
        private GameObject goTemplate;

        private bool isInited;


        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }


        protected override void Init()
        {
            // The table is loaded on the first Init and kept on later ones.
            listVos = listVos ?? BaseDataMgr.instance.GetDataListByType<SysWeekActivityVo>();

            goTemplate = FindChild("items/item");

            // The template object is itself the first row, so only extra rows are cloned.
            var item = new WeekItem();
            item.Init(goTemplate);
            listWeekItems.Add(item);

            // Resets the shared snapshot so the first SetInfo after this reads server time again.
            WeekItem.dt = DateTime.MinValue;

            gridItems = FindInChild<UIGrid>("items");
            svItems = FindInChild<UIScrollView>("items");
            gridItems.onReposition = setPos;
        }

        /// <summary>
        /// Scrolls so the current time's row is visible, but only when the rows overflow the panel.
        /// </summary>
        private void setPos()
        {
            var panelHeight = svItems.panel.height;
            var itemHeight = gridItems.cellHeight;

            var activeChildCount = Tools.getActiveChildCount(gridItems.gameObject);
            // If every active row fits in the panel, no scrolling is done.
            if (activeChildCount*itemHeight <= panelHeight)
                return;

            var count = listVos.Count;
            byte pos = 0;

            // Assumes ids ascend. This finds the last row that has started: with ids 0, 36000,
            // 72000 and a time of 40000, row 0 is passed because 36000 is not above 40000, and row
            // 1 is chosen because 72000 is. If no row has started yet, pos stays 0.
            for (byte i = 0; i < count; i++)
            {
                var item = listVos[i];
                var dt = TimeUtil.GetTime(ServerTime.Instance.Timestamp);
                var time = dt.Hour*3600 + dt.Minute*60 + dt.Second;

                if (item.id <= time)
                {
                    if (i == count - 1)
                    {
                        pos = i;
                    }
                    else
                    {
                        var nextItem = listVos[i + 1];
                        if (nextItem.id > time)
                        {
                            pos = i;
                            break;
                        }
                    }
                }
            }

            // e.g. with 40-pixel rows and a 300-pixel panel, row 10 ends at 440, so the view moves
            // by 140.
            var localPosition = (pos + 1)*itemHeight;
            if (localPosition <= panelHeight)
                return;

            var value = new Vector2(0, localPosition - panelHeight);
            svItems.MoveRelative(value);
        }


        protected override void HandleAfterOpenView()
        {
            updateInfos();
        }

        public override void Clear()
        {
            base.Clear();
            isInited = false;
            listWeekItems.Clear();
        }


        private void updateInfos()
        {
            // Rows are filled once until Clear resets the flag.
            if (isInited)
                return;
            isInited = true;
            var count1 = listVos.Count;
            var count2 = listWeekItems.Count;
            // Walks the larger of the data count and the row count so that it both creates missing
            // rows and hides surplus ones.
            var count = count1 > count2 ? count1 : count2;

            for (int i = 0; i < count; i++)
            {
                // There is no row object at i yet, so a clone of the template is created. Example:
                // with 5 records and only the template row, i = 0 fills the template and i = 1..4
                // create rows.
                if (i + 1 > count2)
                {
                    var item = NGUITools.AddChild(gridItems.gameObject, goTemplate);
                    var weekItem = new WeekItem();
                    weekItem.Init(item);
                    listWeekItems.Add(weekItem);

                    // i%2 alternates the background. The next record bounds this row's time
                    // window, and the last row gets null.
                    weekItem.SetInfo(listVos[i], (byte) (i%2),
                                     i + 2 > count1 ? null : listVos[i + 1]);
                }
                else if (i + 1 > count1)
                {
                    // Rows beyond the data count are hidden, not destroyed.
                    listWeekItems[i].SetActive(false);
                }
                else
                {
                    listWeekItems[i].SetInfo(listVos[i], (byte) (i%2),
                                             i + 2 > count1 ? null : listVos[i + 1]);
                }
            }

            gridItems.Reposition();
        }
    }

    class Item
    {
        UISprite spBg;
        UILabel label;

        public Item()
        {
        }

        public void Init(GameObject go)
        {
            this.spBg = go.GetComponent<UISprite>();
            label = NGUITools.FindInChild<UILabel>(go, "Label");
        }

        public void SetInfo(string label, byte index, bool dayMatch, bool timeMatch)
        {
            // Today's column overrides the alternating background.
            spBg.spriteName = dayMatch ? "liebiaodi3" : (index == 0 ? "liebiaodi1" : "liebiaodi2");

            this.label.text = label;
            this.label.color = timeMatch ? ColorConst.Color1_color : ColorConst.Color3_color;
        }
    }

    class WeekItem
    {
        /// <summary>
        /// The snapshot is static, so every row compares against the same moment. The first SetInfo
        /// after dt is reset fills dt, day and time.
        /// </summary>
        public static DateTime dt = DateTime.MinValue;
        private static int time = 0;
        private static DayOfWeek day = DayOfWeek.Monday;

        private GameObject go;
        private List<Item> list = new List<Item>();

        public WeekItem()
        {
        }

        public void Init(GameObject go)
        {
            this.go = go;
            list.Clear();
            // One Item is made per child in transform order. SetInfo writes eight cells, so a row
            // object needs at least eight children.
            foreach (Transform child in go.transform)
            {
                var item = new Item();
                item.Init(child.gameObject);
                list.Add(item);
            }
        }

        public void SetInfo(SysWeekActivityVo vo, byte index, SysWeekActivityVo nextVo)
        {
            if (dt == DateTime.MinValue)
            {
                dt = TimeUtil.GetTime(ServerTime.Instance.Timestamp);
                day = dt.DayOfWeek;
                time = dt.Hour*3600 + dt.Minute*60 + dt.Second;
            }

            bool timeMatch = false;
            // The row matches when vo.id ≤ time < nextVo.id, or when vo.id ≤ time and there is no
            // next row. Example: 36000 ≤ 40000 < 43200 gives a match.
            if (time >= vo.id)
            {
                if (nextVo == null || nextVo.id > time)
                {
                    timeMatch = true;
                }
            }

            var names = new string[] {TimeUtil.GetTimeDdHhmm((int) vo.id), vo.monday, vo.tuesday, vo.wednesday, vo.thursday, vo.friday, vo.saturday, vo.sunday};
            // days[0] only fills the slot for the time cell. The i != 0 check keeps that cell from
            // ever being marked as today.
            var days = new [] {DayOfWeek.Monday, DayOfWeek.Monday, DayOfWeek.Tuesday, DayOfWeek.Wednesday, DayOfWeek.Thursday, DayOfWeek.Friday, DayOfWeek.Saturday, DayOfWeek.Sunday};
            for (int i = 0; i < names.Length; i++)
            {
                list[i].SetInfo(names[i], index, i != 0 && days[i] == day, timeMatch);
            }
        }

        public void SetActive(bool value)
        {
            if (this.go != null)
            {
                this.go.SetActive(value);
            }
        }
    }
}
