/*
 * Shows a window with four tabs of ways for the player to get stronger. Init fills fightPoint with
 * the player's current fight point from many systems and clones one cell per SysStrongerVo row
 * matching the player's level. Each cell gets a name, icon, frame, stars and a progress slider of
 * current value against the row's target. The other three tabs share a pool of cells cloned from a
 * hidden template. Those cells are filled from guide-source data for a fixed goods id. A single
 * toggle handler swaps which list is visible and sets the title.
 */
using System.Collections.Generic;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.vo;
using com.game.module.test;
using com.game.Public.UICommon;
using Com.Game.Module.Guild;
using Com.Game.Module.Role;
using Com.Game.Module.Soul;
using Com.Game.Module.Manager;
using UnityEngine;
using PCustomDataType;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.BossBook;
using Assets.Scripts.com.game.module.Alchemy.Polish;
using Assets.Scripts.com.game.module.Power;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.module.Alchemy.Medicine;
using com.game.module.PrimordialSpirit;
using com.game.module.GuardSprite;

namespace com.game.module.IWantStrong
{
    class IWantStrongView : BaseView<IWantStrongView>
    {
        /// <summary>
        /// The four tab toggles, read as chb_1 to chb_4; ckbOnStateChange compares UIToggle.current
        /// against them.
        /// </summary>
        private UIToggle ckb_super;
        private UIToggle ckb_lvl;
        private UIToggle ckb_gold;
        private UIToggle ckb_bz;

        private GameObject lvlAndMoneyItem;

        private UIGrid grid;

        private UIScrollView scrollView;

        /// <summary>
        /// superItems holds the per-level cells of the first tab. lvlandGoldItems is the pool
        /// reused by the other three tabs and only ever grows.
        /// </summary>
        private List<GameObject> superItems = new List<GameObject>();
        private List<GameObject> lvlandGoldItems = new List<GameObject>();
        /// <summary>
        /// Keyed by SysStrongerVo id; InitItem indexes it by each shown row's id, so every such row
        /// needs its key set in Init or the lookup throws KeyNotFoundException.
        /// </summary>
        private Dictionary<int, ulong> fightPoint = new Dictionary<int, ulong>();
        private UILabel lbl_title;

        public IWantStrongView()
        {

        }

        public override string url
        {
            get { return "UI/IWantStrong/IWantStrong.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }
        public override bool IsFullUI
        {
            get { return false; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        public override int panelID
        {
            get { return 107; }
        }

        protected override void Init()
        {
            // These two keys are set to 0 first because 52 is added to with += and 65 is only set
            // when an equipped item has pos 12.
            fightPoint[52] = 0;
            fightPoint[65] = 0;
            foreach (PGoods item in Singleton<RoleMode>.Instance.equipList)
            {
                SysEquipVo equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(item.goodsId);
                if (equipVo.pos == 12)
                {
                    // If several equipped items have pos 12, the last one in equipList wins; only
                    // the first entry of its equip list is read.
                    fightPoint[65] = (ulong)item.equip[0].fightPoint;
                }
            }

            fightPoint[52] += Singleton<RuneMode>.Instance.GetAllEquipGemFightPoint();
            fightPoint[2] = GoodsConst.GetEquipStrenFightPoint();
            fightPoint[125] = GoodsConst.GetMountFight();
            fightPoint[186] = GoodsConst.GetQiYueFight();
            fightPoint[69] = Singleton<PowerMode>.Instance.GetBooldPowerTotalValue();
            fightPoint[221] = Singleton<MedicineMode>.Instance.totalFightValue;
            fightPoint[6] = Singleton<PrimordialSpiritModel>.Instance.GetFightPoint();
            fightPoint[54] = GoodsConst.GetAllEquipPolishFightPoint();
            fightPoint[90] = GoodsConst.GetAllEquipMarkFightPoint();
            // The normal-skill value is cast because the dictionary holds ulong.
            fightPoint[162] = (ulong)Singleton<SkillMode>.Instance.GetNomalSkillFightPoint();
            fightPoint[163] = Singleton<SkillMode>.Instance.GetRefineSkillFightPoint();
            fightPoint[71] = Singleton<GuildMode>.Instance.GetGuildSkillFightPoint();
            fightPoint[126] = GoodsConst.GetEquipTransFightPoint();
            fightPoint[177] = Singleton<SoulMode>.Instance.fightPoint;
            fightPoint[185] = Singleton<BossBookMode>.Instance.GetFightPoint();
            fightPoint[114] = Singleton<GuardSpriteMode>.Instance.GetFightPoint();
            ((UIWidgetContainer)FindInChild<Button>("btn_close")).onClick = delegate
            {
                CloseView();
            };

            List<SysStrongerVo> strongList = BaseDataMgr.instance.GetDataListByType<SysStrongerVo>();
            grid = FindInChild<UIGrid>("Container/grid");
            scrollView = FindInChild<UIScrollView>("Container");

            // The first matching row reuses the existing cell "Container/grid/0"; each later one
            // is cloned from the previous cell, which InitItem then overwrites. If no row matches,
            // no cell is filled here.
            GameObject tempStaticCell = null;
            foreach (SysStrongerVo vo in strongList)
            {
                if (vo.lvl == MeVo.instance.Level)
                {
                    if (tempStaticCell == null)
                    {
                        tempStaticCell = FindChild("Container/grid/0");
                    }
                    else
                    {
                        tempStaticCell = NGUITools.AddChild(grid.gameObject, tempStaticCell);
                    }
                    superItems.Add(tempStaticCell);
                    InitItem(tempStaticCell, vo);
                }
            }

            grid.Reposition();


            // showMsg is only a template for the pooled cells, so it is hidden and never filled
            // itself.
            lvlAndMoneyItem = FindChild("Container/grid/showMsg");
            lvlAndMoneyItem.SetActive(false);

            ckb_super = FindInChild<UIToggle>("function/chb_1");
            ckb_lvl = FindInChild<UIToggle>("function/chb_2");
            ckb_gold = FindInChild<UIToggle>("function/chb_3");
            ckb_bz = FindInChild<UIToggle>("function/chb_4");

            // This runs before the shared handler is attached on the next statement, so it doesn't
            // call ckbOnStateChange.
            ckb_super.value = true;

            ckb_super.onStateChange = ckb_lvl.onStateChange =
            ckb_gold.onStateChange = ckb_bz.onStateChange = (state) => ckbOnStateChange(state);


            lbl_title = FindInChild<UILabel>("bg/biaoti/txt_label");

        }

        /// <summary>
        /// The window is destroyed on close: the cells pooled from it go with it.
        /// </summary>
        public override void Destroy()
        {
            superItems.Clear();
            lvlandGoldItems.Clear();
        }

        /// <summary>
        /// The icon is looked up in CommonIcon and, if that atlas has no such sprite, in SkillIcon.
        /// icon[1] picks the frame, and the background uses the same frame name with "1" appended.
        /// </summary>
        private void InitItem(GameObject itemObj, SysStrongerVo strongVo)
        {
            itemObj.SetActive(true);
            UILabel lbl = NGUITools.FindInChild<UILabel>(itemObj, "name");
            lbl.text = strongVo.name;

            UISprite icon = NGUITools.FindInChild<UISprite>(itemObj, "item/icon");
            icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            icon.spriteName = strongVo.icon[0].ToString();
            if (icon.GetAtlasSprite() == null)
            {
                icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("SkillIcon");
            }
            UISprite colorItem = NGUITools.FindInChild<UISprite>(itemObj, "item/pzk");
            colorItem.spriteName = UIUtils.getItemFrameNameByColor(strongVo.icon[1]);

            UISprite ui_color = NGUITools.FindInChild<UISprite>(itemObj, "item/effect_background");
            ui_color.spriteName = UIUtils.getItemFrameNameByColor(strongVo.icon[1])+"1";

            Button btn = NGUITools.FindInChild<Button>(itemObj, "btn_ok");

            // A local copy is captured by the button lambda and also serves as the guide id to
            // open.
            int focusID = strongVo.id;
            ((UIWidgetContainer)btn).onClick = delegate
            {
                CloseView();
                UIGuideConst.openByUIGuideID(focusID, null);
            };
            // Passing star as both values shows exactly star slots, all lit.
            SetStar(itemObj, strongVo.star, strongVo.star);            

            UISlider slider = NGUITools.FindInChild<UISlider>(itemObj, "slider");
            // Float division gives the fill, for example 1500 against a target of 3000 gives 0.5
            // and the label "1500/3000".
            slider.value = fightPoint[focusID] / (float)strongVo.number;
            UILabel lb = NGUITools.FindInChild<UILabel>(itemObj, "slider/label");
            lb.text = fightPoint[focusID] + "/" + strongVo.number;
        }

        private void ckbOnStateChange(bool state)
        {
            // Unchecking fires too; only the toggle being turned on acts, identified through
            // UIToggle.current.
            if (state)
            {
                if (UIToggle.current == ckb_super)
                {
                    // Pooled cells from another tab are hidden; the super cells are laid out again
                    // and the scroll resets.
                    itemSetActive(lvlandGoldItems, false);
                    itemSetActive(superItems, true);
                    scrollView.ResetPosition();
                    grid.Reposition();

                    lbl_title.text = LanguageManager.GetWord("IWantStrongView_100");
                }
                else if (UIToggle.current == ckb_lvl)
                {
                    // The pool is refilled in place, so cells left by the previous tab are
                    // overwritten or hidden by ShowLvlAndGoldItem.
                    itemSetActive(superItems, false);
                    setLvlView();

                    lbl_title.text = LanguageManager.GetWord("IWantStrongView_200");
                }
                else if (UIToggle.current == ckb_gold)
                {
                    itemSetActive(superItems, false);
                    setGoldView();
                    lbl_title.text = LanguageManager.GetWord("IWantStrongView_300");
                }
                else if (UIToggle.current == ckb_bz)
                {
                    itemSetActive(superItems, false);
                    setBZView();
                    lbl_title.text = LanguageManager.GetWord("IWantStrongView_400");
                }
            }
        }

        ///等级不足
        private void setLvlView()
        {
            uint goodsId = 1;

            List<GuideSourceItemVO> goodsData = Singleton<GoodsGuideToGetView>.Instance.GetGoodsData(goodsId);
            if (goodsData != null)
            {
                // 0 is passed as goodsID here and in setBZView; only setGoldView forwards its own
                // id to the guide panel.
                ShowLvlAndGoldItem(goodsData, 0);
            }
        }

        ///背包不足
        private void setBZView()
        {
            uint goodsId = 900030;

            List<GuideSourceItemVO> goodsData = Singleton<GoodsGuideToGetView>.Instance.GetGoodsData(goodsId);
            if (goodsData != null)
            {
                ShowLvlAndGoldItem(goodsData, 0);
            }
        }

        ///金幣不足
        private void setGoldView()
        {
            uint goodsId = 900002;

            List<GuideSourceItemVO> guideItemDatas = Singleton<GoodsGuideToGetView>.Instance.GetGoodsData(goodsId);
            if (guideItemDatas != null)
            {
                ShowLvlAndGoldItem(guideItemDatas, goodsId);
            }
        }

        private void itemSetActive(List<GameObject> listItem, bool value)
        {
            foreach (GameObject item in listItem)
            {
                item.SetActive(value);
            }
        }

        private void ShowLvlAndGoldItem(List<GuideSourceItemVO> voList, uint goodsID)
        {
            if (voList == null) return;

            int i = 0;

            foreach (GuideSourceItemVO item in voList)
            {
                // A per-iteration copy so each button's lambda opens its own entry rather than the
                // last one.
                int index = i;
                // The id is turned into a string and parsed back to uint to match the key type of
                // GetDataById.
                SysGuideLimitVo dataById = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(uint.Parse(item.id.ToString()));
                int panelId = (int)item.id;

                GameObject go;
                // Cells are reused by position and cloned only when the pool is short; with 3
                // pooled cells and 5 entries, 2 are added.
                if (i >= lvlandGoldItems.Count)
                {
                    go = NGUITools.AddChild(grid.gameObject, lvlAndMoneyItem);
                    lvlandGoldItems.Add(go);
                }
                else
                {
                    go = lvlandGoldItems[i];
                }

                go.SetActive(true);

                UILabel lbl = NGUITools.FindInChild<UILabel>(go, "name");
                lbl.text = dataById.name;

                UILabel lvl = NGUITools.FindInChild<UILabel>(go, "lvl");
                lvl.text = "Lv." + dataById.lvl.ToString();

                Button btn = NGUITools.FindInChild<Button>(go, "btn_go");
                // Entries that need a higher level than the player's stay visible but can't be
                // pressed.
                if (dataById.lvl > MeVo.instance.Level)
                {
                    btn.isEnabled = false;
                }
                else
                {
                    btn.isEnabled = true;
                }

                ((UIWidgetContainer)btn).onClick = delegate
                {
                    // All views are closed first, this one included, before the guide panel opens.
                    ViewManager.CloseAllView(false, null);
                    Singleton<CommonMode>.Instance.OpenGoodsGuidePanel(panelId, null, goodsID, voList[index]);
                };

                SetStar(go, item.star);

                i++;
            }

            // Pooled cells past this list's length are hidden; with 5 pooled and 3 entries, cells
            // 3 and 4 go inactive.
            int count = voList.Count;
            for (int j = count, max = lvlandGoldItems.Count; j < max; j++)
            {
                if (j < count)
                {
                    continue;
                }

                lvlandGoldItems[j].SetActive(false);
            }

            // The scroll resets before the grid is laid out again, as in the super tab.
            scrollView.ResetPosition();
            grid.Reposition();
        }

        /// <summary>
        /// Slots "stars/1" to "stars/5" are always looked up. Slots above max are hidden, and up to
        /// star use star04 while the rest use star03. For example, star 3 with max 5 gives three
        /// star04 and two star03.
        /// </summary>
        private void SetStar(GameObject parent, int star, int max = 5)
        {
            for (int i = 1; i <= 5; i++)
            {
                UISprite sprite = NGUITools.FindInChild<UISprite>(parent, "stars/" + i);
                if (i <= max)
                {
                    NGUITools.SetActive(sprite, true);
                    if (i <= star)
                    {
                        sprite.spriteName = "star04";
                    }
                    else
                    {
                        sprite.spriteName = "star03";
                    }
                }
                else
                {
                    NGUITools.SetActive(sprite, false);
                }
            }
        }
    }
}
