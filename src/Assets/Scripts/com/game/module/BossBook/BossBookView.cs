/*
 * Runs the boss-book window. It holds a scrolling list of BossBookItem rows with two tabs, one for
 * type-1 and one for type-2 cards. It also has a level-up popup and a panel totalling owned
 * attributes. Opening the window takes the mode's cached card lists and sends the list query. When
 * the mode raises UPDATE_INFO, the active tab's rows are redrawn, and UPDATE_UPLVL redraws just
 * the upgraded row. Bag changes to the tracked fragment item also redraw the active tab. Rows come
 * from one shared pool, so switching tabs reuses the same row objects for the other list. Update
 * refreshes the tab tip markers from the mode's flags once per second.
 */
using System;
using System.Collections.Generic;
using Com.Game.Module.Manager;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public;
using com.game.utils;
using UnityEngine;
using Com.Game.Module.Role;
using com.game.sound;
using Com.Game.Utils;
using PCustomDataType;
namespace Assets.Scripts.com.game.module.BossBook
{
    public class BossBookView : BaseView<BossBookView>
    {
        public override string url
        {
            get
            {
                return "UI/BossBook/BossBookView.assetbundle";
            }
        }
        public override int panelID
        {
            get
            {
                return 185;
            }
        }
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }


        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Level-up popup, hidden until a row calls SetBookLvlUp.
        /// </summary>
        public GameObject lvlUpObj;
        GameObject itemObj;
        GameObject mainHhhd;
        GameObject wildHhhd;

        UIScrollView scrollView;
        UIArrowScrollMove ScrollArrow;

        ItemAsynCreater itemCreat;
        UIWidgetContainer lvlupWc;
        UILabel lvlUpName;
        UILabel lvlUpPz;
        UILabel curLvl;
        UILabel curPro;
        UILabel nextLvl;
        UILabel nextPro;
        UILabel proTips;
        Button btn_up;
        Button btn_see;
        UISprite bossIcon;
        UIToggle ckb_main;
        UIToggle ckb_wildBoss;
        /// <summary>
        /// Card id the popup is showing, sent by the popup's upgrade button.
        /// </summary>
        uint lvlUpId;

        /// <summary>
        /// Next game time at which Update may refresh the tip markers.
        /// </summary>
        float nextShowTipsTime;

        List<SysBossCard> list_sysMainInfo = new List<SysBossCard>();
        List<SysBossCard> list_sysWildInfo = new List<SysBossCard>();
        /// <summary>
        /// Binds all widgets once. Both tab toggles share ckbOnStateChange, and the popup closes
        /// when its background is clicked.
        /// </summary>
        protected override void Init()
        {
            this.FindInChild<Button>("btn_close").onClick = (GameObject go) => { CloseView(); };
            itemObj = FindChild("list/grid/item");
            proTips = this.FindInChild<UILabel>("tips");
            NGUITools.SetActive(proTips, false);
            itemCreat = NGUITools.AddMissingComponent<ItemAsynCreater>(FindChild("list/grid"));
            itemCreat.itemTemplete = NGUITools.FindChild(itemCreat.gameObject, "item");
            scrollView = this.FindInChild<UIScrollView>("list");
            ScrollArrow = NGUITools.AddMissingComponent<UIArrowScrollMove>(FindChild("arrow"))
            .Init(scrollView.gameObject, itemCreat);

            lvlUpObj = FindChild("lvlUp");
            lvlUpObj.SetActive(false);
            lvlupWc = this.FindInChild<UIWidgetContainer>("lvlUp/bg");
            lvlupWc.onClick = (GameObject obj) => { lvlUpObj.SetActive(false); };
            lvlUpName = this.FindInChild<UILabel>("lvlUp/name");
            lvlUpPz = this.FindInChild<UILabel>("lvlUp/pz");
            curLvl = this.FindInChild<UILabel>("lvlUp/curLvl");
            curPro = this.FindInChild<UILabel>("lvlUp/curDesc");
            nextLvl = this.FindInChild<UILabel>("lvlUp/nextLvl");
            nextPro = this.FindInChild<UILabel>("lvlUp/nextDesc");
            bossIcon = this.FindInChild<UISprite>("lvlUp/touxiang/icon");

            // The popup's upgrade button, found by its path inside the popup.
            btn_up = this.FindInChild<Button>("lvlUp/btn_see");
            btn_up.onClick = onBtnUpClick;
            btn_see = this.FindInChild<Button>("btn_see");
            btn_see.onClick = onbtnSeeClick;
            this.FindInChild<Button>("tips/btn_close").onClick = (GameObject go) => { NGUITools.SetActive(proTips, false); };
            this.FindInChild<UIWidgetContainer>("tips/bg").onClick = (GameObject go) => { NGUITools.SetActive(proTips, false); };

            ckb_main = this.FindInChild<UIToggle>("left/ckb_shuxing");
            ckb_wildBoss = this.FindInChild<UIToggle>("left/ckb_wing");
            ckb_main.onStateChange = ckb_wildBoss.onStateChange = ckbOnStateChange;

            mainHhhd = FindChild("left/ckb_shuxing/tips");
            wildHhhd = FindChild("left/ckb_wing/hhhd");
        }

        /// <summary>
        /// The lists are taken from the mode, not copied, so both classes share the cached card
        /// order that the rows are indexed by.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            list_sysMainInfo = Singleton<BossBookMode>.Instance.list_sysMainInfo;
            list_sysWildInfo = Singleton<BossBookMode>.Instance.list_sysWildInfo;
            Singleton<BossBookMode>.Instance.request87_1();
        }
        void initBossBooksSysData()
        {
            List<SysBossCard> bossCards = BaseDataMgr.instance.GetDataListByType<SysBossCard>();
            foreach(SysBossCard vo in bossCards)
            {
                if (vo.type == 1)
                {
                    list_sysMainInfo.Add(vo);
                }
                else
                {
                    list_sysWildInfo.Add(vo);
                }
            }
        }

        /// <summary>
        /// Lays the type-1 cards onto the pool. Rows that already exist are reused, missing ones
        /// are created and initialised once, and extra rows left from a longer list are hidden.
        /// </summary>
        void updateMainInfo(bool isMoveItem = true)
        {
            int count = list_sysMainInfo.Count;
            // Runs over whichever is longer, the pool or the list, so one loop both fills and
            // trims.
            int max = Math.Max(itemCreat.itemList.Count, count);
            // One-based position of the first card that can be upgraded, or 1 if none can. If
            // cards at positions 0 to 4 exist and the first upgradable one is at 2, lastIdx
            // becomes 3 and the list scrolls there.
            int lastIdx = 1;
            bool boo = false;
            bool moveItem = true;
            for (int i = 0; i < max; ++i)
            {
                if (i >= itemCreat.itemList.Count)
                {
                    // New rows need InIt before SetVo. Pooled rows already had it when they were
                    // created.
                    BossBookItem item = itemCreat.Add<BossBookItem>();
                    item.name = list_sysMainInfo[i].id.ToString();
                    item.InIt();
                    boo = item.SetVo(Singleton<BossBookMode>.Instance.GetBookLvlById(list_sysMainInfo[i].id), list_sysMainInfo[i]);
                    if (boo && moveItem)
                    {
                        lastIdx = i + 1;
                        moveItem = false;
                    }
                }
                else if (i < count)
                {
                    BossBookItem item = itemCreat.GetPoolItem<BossBookItem>(i);
                    item.name = list_sysMainInfo[i].id.ToString();
                    boo = item.SetVo(Singleton<BossBookMode>.Instance.GetBookLvlById(list_sysMainInfo[i].id), list_sysMainInfo[i]);
                    if (boo && moveItem)
                    {
                        lastIdx = i + 1;
                        moveItem = false;
                    }
                }
                else
                {
                    itemCreat.itemList[i].SetActive(false);
                }
            }
            if (isMoveItem)
                ScrollArrow.AutoMoveAppointedPosion(lastIdx);
        }
        /// <summary>
        /// Same pooling and scroll choice as updateMainInfo, over the type-2 cards.
        /// </summary>
        void updateWildInfo(bool isMoveItem = true)
        {
            int count = list_sysWildInfo.Count;
            int max = Math.Max(itemCreat.itemList.Count, count);
            int lastIdx = 1;
            bool boo = false;
            bool moveItem = true;
            for (int i = 0; i < max; ++i)
            {
                if (i >= itemCreat.itemList.Count)
                {
                    BossBookItem item = itemCreat.Add<BossBookItem>();
                    item.name = list_sysWildInfo[i].id.ToString();
                    item.InIt();
                    boo = item.SetVo(Singleton<BossBookMode>.Instance.GetBookLvlById(list_sysWildInfo[i].id), list_sysWildInfo[i]);
                    if (boo && moveItem)
                    {
                        lastIdx = i + 1;
                        moveItem = false;
                    }
                }
                else if (i < count)
                {
                    BossBookItem item = itemCreat.GetPoolItem<BossBookItem>(i);
                    item.name = list_sysWildInfo[i].id.ToString();
                    boo = item.SetVo(Singleton<BossBookMode>.Instance.GetBookLvlById(list_sysWildInfo[i].id), list_sysWildInfo[i]);
                    if (boo && moveItem)
                    {
                        lastIdx = i + 1;
                        moveItem = false;
                    }
                }
                else
                {
                    itemCreat.itemList[i].SetActive(false);
                }
            }
            if (isMoveItem)
            {
                // Keeps the scroll target from passing the last full screen. With 10 cards,
                // showMax is 7, so a target of 9 becomes 7.
                int showMax = list_sysWildInfo.Count - 3;
                ScrollArrow.AutoMoveAppointedPosion(lastIdx >= showMax ? showMax : lastIdx);
            }
        }

        /// <summary>
        /// Throttled to once a second, so the tip markers trail the mode's flags by up to a second.
        /// </summary>
        public  override void Update()
        {
            if(Time.time > nextShowTipsTime)
            {
                nextShowTipsTime = Time.time + 1;
                mainHhhd.SetActive(Singleton<BossBookMode>.Instance.ShowMainTips);
                wildHhhd.SetActive(Singleton<BossBookMode>.Instance.ShowWildTips);
            }
        }

        /// <summary>
        /// Listens for mode events with parameters and for bag changes. CancelUpdateHandler removes
        /// the same two handlers.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<BossBookMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParm;
            Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<BossBookMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParm;
            Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;
        }
        /// <summary>
        /// Redraws only the visible tab, and only if the window is open. It passes false so the
        /// list does not jump while the player is looking at it.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<GoodsMode>.Instance && code == Singleton<GoodsMode>.Instance.UPDATE_BossHunpo)
            {
                if(IsOpened)
                {
                    if (ckb_wildBoss.value)
                    {
                        updateWildInfo(false);
                    }
                    else
                    {
                        updateMainInfo(false);
                    }
                }
            }
        }
        /// <summary>
        /// UPDATE_INFO redraws the active tab and scrolls to its first upgradable card.
        /// UPDATE_UPLVL expects a uint[] holding the card id and its new level.
        /// </summary>
        public void DataUpdatedWithParm(object sender, int code,object param)
        {
            if (code == BossBookMode.UPDATE_INFO)
            {
                if (ckb_wildBoss.value)
                {
                    updateWildInfo();
                }
                else
                {
                    updateMainInfo();
                }
            }
            else if (code == BossBookMode.UPDATE_UPLVL)
            {
                lvlUpObj.SetActive(false);
                uint[] param1 = param as uint[];
                int idx = -1;
                // Searches the type-1 list first, then the type-2 list. The position found is used
                // as a pool index, which matches the row only while that card's tab is the one
                // shown.
                for(int i=0;i<list_sysMainInfo.Count;i++)
                {
                    if(param1[0] == list_sysMainInfo[i].id)
                    {
                        idx = i;
                        break;
                    }
                }
                if(idx == -1)
                {
                    for (int i = 0; i < list_sysWildInfo.Count; i++)
                    {
                        if (param1[0] == list_sysWildInfo[i].id)
                        {
                            idx = i;
                            break;
                        }
                    }
                }
                if(idx != -1)
                {
                    BossBookItem item = itemCreat.GetPoolItem<BossBookItem>(idx);
                    item.name = param1[0].ToString();
                    SysBossCard vo = BaseDataMgr.instance.GetDataById<SysBossCard>(param1[0]);
                    item.SetVo(param1[1], vo);
                }
            }
        }
        /// <summary>
        /// Fills the popup with the card's quality, its current level and attributes, and the next
        /// level with its attributes. It also stores the id for the upgrade request.
        /// </summary>
        public void SetBookLvlUp(uint id,uint lvl)
        {
            lvlUpObj.SetActive(true);
            lvlUpId = id;
            SysBossCard vo = BaseDataMgr.instance.GetDataById<SysBossCard>(id);
            lvlUpName.text = vo.name;
            lvlUpName.color = GoodsConst.ConvertColor((int)vo.color, false);
            lvlUpPz.text = LanguageManager.GetWord("BossBookView_100") + string.Format(GoodsConst.ConvertColorFormat((int)vo.color, false),Singleton<BossBookMode>.Instance.GetStringByColor(vo.color));
            curLvl.text = LanguageManager.GetWord("BossBookView_200") + lvl;
            // A level-0 card gets a different button text from an owned one.
            btn_up.label.text = lvl > 0 ? LanguageManager.GetWord("BossBookView_300") : LanguageManager.GetWord("BossBookView_400");
            bossIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("MonsterHeadAtlas");
            bossIcon.spriteName = vo.icon.ToString();
            bossIcon.MakePixelPerfect();
            curPro.text = Singleton<BossBookMode>.Instance.GetAttrProStr(vo.att, lvl);
            // At the top level the next-level label shows a word instead of a number.
            // GetAttrProStr then returns empty text for lvl + 1.
            nextLvl.text = LanguageManager.GetWord("BossBookView_500") + (lvl >= vo.number.Length ? LanguageManager.GetWord("BossBookView_600") : (lvl + 1).ToString());
            nextPro.text = Singleton<BossBookMode>.Instance.GetAttrProStr(vo.att, lvl + 1);
        }

        void onBtnUpClick(GameObject go)
        {
            Singleton<BossBookMode>.Instance.request87_2(lvlUpId);
        }

        /// <summary>
        /// Rebuilds the owned-attribute total each time the panel opens, so it reflects the latest
        /// levels.
        /// </summary>
        void onbtnSeeClick(GameObject go)
        {
            proTips.text = Singleton<BossBookMode>.Instance.GetHaveProSum();
            NGUITools.SetActive(proTips, true);
        }

        /// <summary>
        /// Both toggles call this when they turn on and when they turn off. Only the one turning on
        /// redraws, and UIToggle.current tells which tab that is.
        /// </summary>
        void ckbOnStateChange(bool state)
        {
            if (state == true)
            {
                if(UIToggle.current == ckb_wildBoss)
                {
                    updateWildInfo();
                } else
                {
                    updateMainInfo();
                }
            }
        }
    }
}
