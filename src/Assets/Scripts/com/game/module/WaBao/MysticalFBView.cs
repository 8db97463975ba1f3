/*
 * Shows a dungeon entry panel for an NPC. OpenView(display) reads the NPC's config id and live
 * entry counts, looks up the dungeon's map and boss in SysmysteryVo, then opens the view. Once the
 * view is open, the entry-count label and a 12-slot preview of the boss's normal drops are filled,
 * and MapMode events with code 1213 refresh the count for this NPC only. The drops are parsed from
 * the boss's goods_normal string, picked by job when per-job groups exist, and sorted best colour
 * first. The join button asks MapMode to change scene to the dungeon map, passing the NPC's
 * instance id.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using com.game;
using com.game.consts;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.game.vo;
using com.game.module.map;
using com.game.utils;
using com.game.data;
using com.game.manager;
using com.net;
using com.game.module.test;
using Com.Game.Module.Manager;

namespace Assets.Scripts.com.game.module.WaBao
{
    class MysticalFBView : BaseView<MysticalFBView>
    {
        private List<ItemContainer> goodsList = new List<ItemContainer>();
        private UILabel currentLbl;
        private UIGrid grid;
        private UIScrollView scrollView;
        private GameObject item;
        private Button btn_join;
        /// <summary>
        /// Instance id of the clicked NPC display, not its config id; it is matched against event
        /// params and passed on join.
        /// </summary>
        private uint NpcId;
        private uint mapId;
        /// <summary>
        /// Boss whose goods_normal string supplies the drop preview.
        /// </summary>
        private uint bossId;
        private uint pepole_max;
        /// <summary>
        /// Entry count captured when OpenView(display) ran; it is shown on open, and later events
        /// overwrite only the label.
        /// </summary>
        public uint pepole_curEnterNum;

        public override string url
        {
            get
            {
                return "UI/Wabao/MysticalFBView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            this.FindInChild<Button>("btn_close").onClick = delegate(GameObject go)
            {
                this.CloseView();
            };

            this.FindInChild<UILabel>("title_2").text = string.Format("[8f602f]{0}[-]", LanguageManager.GetWord("MysticalFBView_100"));
            this.FindInChild<UILabel>("desc").text = string.Format("[ba926e]{0}[-]", LanguageManager.GetWord("MysticalFBView_200"));
            currentLbl = this.FindInChild<UILabel>("pepoleNum");
            btn_join = this.FindInChild<Button>("btn_join");
            btn_join.onClick = this.onClickJoin;

            grid = this.FindInChild<UIGrid>("content/grid");
            scrollView = this.FindInChild<UIScrollView>("content");

            item = FindChild("content/grid/item1");
            item.name = "0000";
            ItemContainer ItemContainer = NGUITools.AddMissingComponent<ItemContainer>(item);
            ItemContainer.initContainer();
            item.SetActive(false);
            // 12 preview slots; drops beyond that are not shown, and slots with no drop are hidden
            // by updateItemIcon.
            for (int i = 0; i < 12; i++)
            {
                GameObject go = NGUITools.AddChild(grid.gameObject, item);
                go.transform.localScale = new Vector3(0.85f, 0.85f, 1);
                go.name = string.Format("{0:D4}", goodsList.Count);
                ItemContainer = NGUITools.AddMissingComponent<ItemContainer>(go);
                ItemContainer = go.GetComponent<ItemContainer>();
                goodsList.Add(ItemContainer);
                go.SetActive(true);
            }
            grid.Reposition();
            scrollView.ResetPosition();
        }

        protected override void HandleAfterOpenView()
        {
            updateEnterNum(pepole_curEnterNum);
            updateItemIcon();
        }

        public void OpenView(BaseDisplay display)
        {
            ServerNpcDisplay serverNpc = (display as ServerNpcDisplay);
            uint id = serverNpc.GetMeVoByType<NpcVo>().NpcId;
            // Two ids are used: the NPC's config id keys SysmysteryVo, while the display vo's
            // 64-bit Id is cast to uint (keeping its low 32 bits) and stored as NpcId.
            ulong uiclickid = display.GetVo().Id;

            SysmysteryVo vo = BaseDataMgr.instance.GetDataById<SysmysteryVo>(id);
            mapId = vo.map;
            NpcId = (uint)uiclickid;
            bossId = vo.boss_id;

            pepole_curEnterNum = serverNpc.GetMeVoByType<NpcVo>().currEnterNum;
            pepole_max = serverNpc.GetMeVoByType<NpcVo>().enterNumMax;
            // The fields are set before opening because HandleAfterOpenView reads them.
            this.OpenView();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<MapMode>.Instance.dataUpdatedWithParam += this.DataHandlerParm;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MapMode>.Instance.dataUpdatedWithParam -= this.DataHandlerParm;
        }

        /// <summary>
        /// 当条件变更时自动调用
        /// </summary>
        private void DataHandlerParm(object sender, int code, object param)
        {
            // For code 1213, param must be a uint[] holding the NPC instance id followed by the
            // new entry count. Other codes skip the indexing because of the short-circuit.
            uint[] npcArray = param as uint[];
            if (code == 1213 && NpcId == npcArray[0])
            {
                updateEnterNum(npcArray[1]);
            }
        }

        /// <summary>
        /// 刷新人数显示
        /// </summary> 
        private void updateEnterNum(uint curEnterNum)
        {
            // The localized format receives the current count as {0} and pepole_max as {1}.
            string enterNumText = string.Format(LanguageManager.GetWord("MysticalFBView_300"), curEnterNum, pepole_max);
            currentLbl.text = string.Format("[8f602f]{0}[-]", enterNumText);
        }

        /// <summary>
        /// 刷新显示
        /// </summary>
        private void updateItemIcon()
        {
            SysMonsterVo vo = BaseDataMgr.instance.GetDataById<SysMonsterVo>(bossId);
            string[] goodsArray = StringUtils.GetValueListFromString3(vo.goods_normal);
            int[][] gArray;
            // goods_normal is split into groups. With three or more groups, the one at job - 1 is
            // used (job 1 takes the first); otherwise the first group serves every job. Each group
            // holds [id, count] pairs.
            if (goodsArray.Length >= 3)
                gArray = StringUtils.GetArrayStringToInt2(goodsArray[MeVo.instance.job - 1]);
            else
                gArray = StringUtils.GetArrayStringToInt2(goodsArray[0]);

            List<PCustomDataType.PKeyValue> goodsKeyValues = getList(gArray);
            // Sorting puts the best colours in the first slots.
            goodsKeyValues.Sort(sortList);

            //刷新列表
            for (int i = 0; i < goodsList.Count; i++)
            {
                ItemContainer container = goodsList[i];

                // Slots beyond the number of drops are hidden.
                if (goodsKeyValues.Count > i)
                {
                    uint id = goodsKeyValues[i].key;
                    bool isEquip = GoodsConst.IsEquip(id);
                    Singleton<ItemManager>.Instance.InitItem(container, id,
                        isEquip ? ItemType.Equip : ItemType.BaseGoods);
                    container.GoodsId = id;

                    if (isEquip)
                    {
                        SysEquipVo equipvo = BaseDataMgr.instance.GetDataById<SysEquipVo>(id);
                        NGUITools.FindInChild<UILabel>(container.gameObject, "name").text = ColorUtils.GetEquipColor(equipvo.color, equipvo.name);
                    }
                    else
                    {
                        SysItemVo bagvo = BaseDataMgr.instance.GetDataById<SysItemVo>(id);
                        NGUITools.FindInChild<UILabel>(container.gameObject, "name").text = ColorUtils.GetEquipColor(bagvo.color, bagvo.name);
                    }
                    container.setTipsActive(true);
                    container.setGoods(container.GoodsId, 0);
                    container.updateGoodsSprite();
                    container.setItemCount(goodsKeyValues[i].val);
                }
                else
                {
                    goodsList[i].SetActive(false);
                }
            }
        }

        /// <summary>
        /// 点击加入
        /// </summary>
        private void onClickJoin(GameObject go)
        {
            // Passes the stored map id and NPC instance id; the view itself is not closed here.
            Singleton<MapMode>.Instance.changeScene(mapId, false, 0, 0, NpcId);
        }

        /// <summary>
        /// 把数组转成list
        /// </summary>
        private List<PCustomDataType.PKeyValue> getList(int[][] itemArray)
        {
            List<PCustomDataType.PKeyValue> goodsKeyValues = new List<PCustomDataType.PKeyValue>();
            // Each row needs at least two entries: [0] is the goods id and [1] the count, both
            // cast to uint.
            for (int i = 0; i < itemArray.Length; i++)
            {
                PCustomDataType.PKeyValue tempVo = new PCustomDataType.PKeyValue();
                tempVo.key = (uint)(itemArray[i][0]);
                tempVo.val = (uint)(itemArray[i][1]);
                goodsKeyValues.Add(tempVo);
            }
            return goodsKeyValues;
        }

        /// <summary>
        /// 物品排序规则
        /// </summary>
        private int sortList(PCustomDataType.PKeyValue a, PCustomDataType.PKeyValue b)
        {
            // Comparator for List.Sort: higher colour first, and at equal colour equipment before
            // other goods. For example, a colour-4 item against a colour-3 equip returns -1, so
            // the item leads. Between two colour-3 entries, the equip comes first. List.Sort is
            // not stable, so entries that compare as 0 may come out in any order.
            int color_a = 0;
            bool isEquip_a = false;
            // Colour comes from the equipment table for equip ids and from the item table
            // otherwise; the id must exist in that table.
            if (GoodsConst.IsEquip(a.key))
            {
                isEquip_a = true;
                SysEquipVo vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(a.key);
                color_a = vo.color;
            }
            else
            {
                SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(a.key);
                color_a = itemVo.color;
            }

            int color_b = 0;
            bool isEquip_b = false;
            if (GoodsConst.IsEquip(b.key))
            {
                isEquip_b = true;
                SysEquipVo vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(b.key);
                color_b = vo.color;
            }
            else
            {
                SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(b.key);
                color_b = itemVo.color;
            }

            if (color_a > color_b)
                return -1;
            else if (color_a < color_b)
                return 1;
            else
            {
                if (isEquip_a && !isEquip_b) return -1;
                if (isEquip_b && !isEquip_a) return 1;
                return 0;
            }
        }
    }
}
