/*
 * Shows where a goods item or piece of equipment can be obtained. It displays the colored name and
 * up to nine dungeon copies that drop it. Each copy row has its ancestor dungeon name, map name,
 * monster icon, and a fight button that opens the copy details. OpenView stores the goods id, and
 * OpenViewByPanleID also stores a copy subtype filter, before opening, because HandleAfterOpenView
 * reads them to build the list. When no copy source exists, the item's use tips are shown instead,
 * and the subtype filter is cleared to 0 whenever the view closes.
 */
using UnityEngine;
using com.game.manager;
using Com.Game.Module.Manager;
using com.game.data;
using com.game.consts;
using Com.Game.Module.Copy;
using System;
using com.game.utils;
using com.game.module.test;

namespace com.game.module.Bag
{
    public class GoodsSourceView : BaseView<GoodsSourceView>
    {
        /// <summary>
        /// 面板上需要初始化的控件，请在成员变量中声明。
        /// 声明规则：带有下划线，变量名首字母小写，可参照本类
        /// </summary>
        private Button btn_close;
        private UILabel lab_goodsName;
        private UILabel lab_desc;
        private ItemAsynCreater gr_list;
        /// <summary>
        /// Use tips of the item or equipment, shown in lab_desc when no copy source is found.
        /// </summary>
        string use_tips;
        uint goodsID;
        /// <summary>
        /// Subtype filter passed to CopyMode.GetGoodsCopySource. It stays 0 unless set by
        /// OpenViewByPanleID.
        /// </summary>
        int showCopySubtype = 0;

        /// <summary>
        /// 容器的图层类型
        /// </summary>
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopLayer;
            }
        }

        /// <summary>
        /// 此窗口是否删除。(每次打开都会创建一个新的)
        /// </summary>
        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override string url
        {
            get
            {
                return "UI/Bag/GoodsSourceView.assetbundle";
            }
        }
        /// <summary>
        /// 初始化容器。一些可以重复打开的功能，可以写到HandleAfterOpenView里
        /// 一些打开之后不用改的东西，就放在init里，
        /// 只会被调用一次。
        /// </summary>
        protected override void Init()
        {
            btn_close = FindInChild<Button>("btn_close");
            lab_goodsName = FindInChild<UILabel>("lab_goodsName");
            lab_desc = FindInChild<UILabel>("panel/lab_desc");
            // The description stays hidden until CreateCopyItems finds no copy source.
            NGUITools.SetActive(lab_desc, false);
            gr_list = FindChild("panel/gr_list").AddComponent<ItemAsynCreater>();
            gr_list.itemTemplete = FindChild("panel/gr_list/item");
            btn_close.onClick = (_) => { this.CloseView(); };
        }

        /// <summary>
        /// 在OpenView方法中其它逻辑执行完后被调用。
        /// 一些需要在界面打开后处理的逻辑，可以写在这里
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            int colorFlag = 0;
            string goodsName = string.Empty;

            // The id is looked up as an item first, and as equipment only when no item row exists.
            SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsID);
            if (itemVo != null)
            {
                colorFlag = itemVo.color;
                goodsName = itemVo.name;
                use_tips = itemVo.use_tips;
            }
            else
            {
                SysEquipVo equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(goodsID);
                colorFlag = equipVo.color;
                goodsName = equipVo.name;
                use_tips = equipVo.use_tips;         
            }
            
            // GoodsConst turns the color flag into a format string whose placeholder receives the
            // name.
            string colorFormat = GoodsConst.ConvertColorFormat(colorFlag);
            lab_goodsName.text = string.Format(colorFormat, goodsName);
            CreateCopyItems();
            // Reposition runs after all rows are added, so the grid lays them out together.
            gr_list.Reposition();
        }

        protected override void HandleBeforeCloseView()
        {
            // Reset so a later plain OpenView call, which does not set the filter, starts
            // unfiltered.
            showCopySubtype = 0;
        }

        private void CreateCopyItems()
        {
            // Asks for at most 9 source copies, filtered by showCopySubtype. The loop below also
            // caps at 9 if a longer array comes back.
            int[] ids = CopyMode.GetGoodsCopySource(goodsID, 9, showCopySubtype);
            if (ids == null || ids.Length == 0)
            {
                // With no sources, the use tips replace the list and no rows are created.
                NGUITools.SetActive(lab_desc, true);
                lab_desc.text = use_tips;
                return;
            }
            int len = Math.Min(9, ids.Length);
            NGUITools.SetActive(lab_desc, false);
            for (var i = 0; i < len; i++)
            {
                var item = gr_list.Add<UIWidgetContainer>();
                item.SetActive(true);
                item.name = ids[i].ToString();
                SysMapVo mapVo = BaseDataMgr.instance.GetDataById<SysMapVo>((uint)ids[i]);

                // Walks two levels up the dungeon tree from the copy. The num label then shows
                // that ancestor's name, not the copy's own.
                SysDungeonTreeVo treeVo = BaseDataMgr.instance.GetDataById<SysDungeonTreeVo>((uint)ids[i]);
                //一级父副本
                treeVo = BaseDataMgr.instance.GetDataById<SysDungeonTreeVo>((uint)treeVo.parentId);
                //二级父副本
                treeVo = BaseDataMgr.instance.GetDataById<SysDungeonTreeVo>((uint)treeVo.parentId);

                NGUITools.FindInChild<UILabel>(item.gameObject, "num").text = treeVo.name;
                NGUITools.FindInChild<UILabel>(item.gameObject, "name").text = StringUtils.removeMiddleString(mapVo.name);

                UISprite sprMonster = NGUITools.FindInChild<UISprite>(item.gameObject, "fbicn");
                sprMonster.atlas = Singleton<AtlasManager>.Instance.GetAtlas("MonsterHeadAtlas");
                // The dungeon tree icon field holds a monster id as text. It is parsed and
                // resolved to that monster's icon name within the monster head atlas.
                sprMonster.spriteName = BaseDataMgr.instance.getSysMonsterVo(uint.Parse(BaseDataMgr.instance.GetSysDungeonTree((uint)ids[i]).icon)).icon.ToString();

                var btn_fight = NGUITools.FindInChild<Button>(item.gameObject, "btn_fight");
                // Copied to a local inside the loop so each button's closure keeps its own id,
                // rather than the single loop variable i shared by every iteration.
                uint copyId = (uint)ids[i];
                btn_fight.onClick = (_) =>
                {
                    Singleton<CopyControl>.Instance.OpenCopyDetailsView(copyId);
                };

                var copyStatusLabel = NGUITools.FindInChild<UILabel>(item.gameObject, "tips");
                // Copies not yet opened show a red notice and hide the fight button. Opened copies
                // clear the notice and show the button.
                if (!Singleton<CopyControl>.Instance.IsCopyOpened((uint)ids[i]))
                {
                    copyStatusLabel.text = LanguageManager.GetWord("TrumpLogic_700");
                    copyStatusLabel.color = ColorConst.RED_COLOR;
                    NGUITools.SetActive(copyStatusLabel, true);

                    btn_fight.SetActive(false);
                }
                else
                {
                    copyStatusLabel.text = string.Empty;
                    NGUITools.SetActive(copyStatusLabel, false);
                    btn_fight.SetActive(true);
                }
            }
        }
        

        public void OpenView(uint goodsID)
        {
            this.goodsID = goodsID;
            this.OpenView();
        }

        public void OpenViewByPanleID(uint goodsID, int copyPanelID)
        {
            this.goodsID = goodsID;
            // Maps a copy panel id to a filter subtype: 12 to 1, 13 to 2, and 30 to 3. Any other
            // id leaves the current value, which is 0 after a close.
            switch (copyPanelID)
            {
                case 12:
                    showCopySubtype = 1;
                    break;
                case 13:
                    showCopySubtype = 2;
                    break;
                case 30:
                    showCopySubtype = 3;
                    break;
            }
            this.OpenView();
        }
    }

}
