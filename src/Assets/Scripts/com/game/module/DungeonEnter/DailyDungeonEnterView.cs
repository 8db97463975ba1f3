// UTF8编码,中文注释
namespace Assets.Scripts.com.game.module.DungeonEnter
{
    using global::com.game;
    using global::com.game.data;
    using global::com.game.Public.Confirm;
    using global::com.game.Public.Message;
    using global::com.game.Public.Rules;
    using global::com.game.manager;
    using global::com.game.module.map;
    using global::com.game.module.test;
    using global::com.game.vo;
    using Com.Game.Module.Copy;
    using Com.Game.Module.Manager;
    using Com.Game.Module.Role;
    using Com.Game.Utils;
    using System.Collections.Generic;
    using UnityEngine;

    // 日常副本界面

    class DailyDungeonEnterView : BaseView<DailyDungeonEnterView>
    {
        // 三种难度的等级label
        private UILabel labelTimes, labelTitle, lvlNormal, lvlElite, lvlHard, labelTimesDesc;

        // 战斗按钮
        private Button btnFightElite, btnFightHard,
        // 秒杀按钮
            btnEntrustNormal, btnEntrustElite, btnEntrustHard;
        Button btnAddTimes;

        public Button btnFightNormal;

        /// <summary>
        /// X positions of the fight buttons per difficulty when the entrust button beside them is
        /// visible, for example Elite sits at 55.
        /// </summary>
        readonly int[] pos = new int[] { -170, 55, 280 };
        /// <summary>
        /// X positions of the fight buttons per difficulty when the entrust button is hidden, for
        /// example Elite is centred at 0.
        /// </summary>
        readonly int[] pos2 = new int[] { -225, 0, 225 };

        /// <summary>
        /// Set by Open before the view opens, and used as panelID, as the row key into
        /// SysDailyActivityVo and SysDailyActivityDungeonVo, and for the 136 checks.
        /// </summary>
        private uint id;

        private DailyDungeonMode.Difficulty curFightType;
        /// <summary>
        /// Remembered because entrust runs later as a parameterless confirm callback and needs to
        /// know which difficulty was clicked.
        /// </summary>
        private DailyDungeonMode.Difficulty curEntrustType;

        /// <summary>
        /// Both lists hold GameObjects indexed by (byte)Difficulty (Normal 0, Elite 1, Hard 2), so
        /// Init must add them in that order for updateInfo to move the right button.
        /// </summary>
        private List<GameObject> listBtnFight, listBtnEntrust;
        private UISprite spNormal, spElite, spHard;
        private List<UISprite> listIcon;
        /// <summary>
        /// Base sprite names per difficulty; HandleAfterOpenView appends "1" for unlocked and "2"
        /// for level-locked.
        /// </summary>
        private string[] iconUrl = new string[] { "fb_putong", "fb_jingying", "fb_kunnan" };
        private List<UILabel> listLabelLv;

        /// <summary>
        /// Nine sprites, three per difficulty in enum order, so star j of difficulty d is at d * 3
        /// + j.
        /// </summary>
        private List<UISprite> listStars;

        /// <summary>
        /// Last info pushed by updateInfo; updateCount's non-136 branch reads remain from it.
        /// </summary>
        DailyDungeonInfoVo data;

        public override string url
        {
            get
            {
                return "UI/DailyDungeon/DailyDungeonEnterView.assetbundle";
            }
        }

        public override int panelID
        {
            get { return (int)id; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        // 是否显示货币
        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// 继承BaseView时必须调用。
        /// 此处控制UIPanel显示的层级。
        /// </summary>
        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        // 初始化
        protected override void Init()
        {
            // Every control is found by child name in the loaded prefab, so renaming a node there
            // breaks the lookup here.
            labelTitle = FindInChild<UILabel>("title");
            labelTimes = FindInChild<UILabel>("times");

            lvlNormal = FindInChild<UILabel>("lvlNormal");
            lvlElite = FindInChild<UILabel>("lvlElite");
            lvlHard = FindInChild<UILabel>("lvlHard");

            // Level labels and icons are filled in Normal, Elite, Hard order to match the
            // difficulty index that HandleAfterOpenView loops with.
            listLabelLv = new List<UILabel>();
            listLabelLv.Add(lvlNormal);
            listLabelLv.Add(lvlElite);
            listLabelLv.Add(lvlHard);

            spNormal = FindInChild<UISprite>("spNormal");
            spElite = FindInChild<UISprite>("spElite");
            spHard = FindInChild<UISprite>("spHard");

            listIcon = new List<UISprite>();
            listIcon.Add(spNormal);
            listIcon.Add(spElite);
            listIcon.Add(spHard);

            btnFightNormal = FindInChild<Button>("btnFightNormal");
            btnFightNormal.onClick = delegate (GameObject o)
            {
                onFight(DailyDungeonMode.Difficulty.Normal);
            };

            btnEntrustNormal = FindInChild<Button>("btnEntrustNormal");
            btnEntrustNormal.onClick = delegate (GameObject o)
            {
                onEntrust(DailyDungeonMode.Difficulty.Normal);
            };
            // Each entrust button shows the icon of item 100002, the same item onEntrust counts in
            // the bag.
            SetBtnGoodsIcon(btnEntrustNormal);

            //第二个按钮
            btnFightElite = FindInChild<Button>("btnFightElite");
            btnFightElite.onClick = delegate (GameObject o)
            {
                onFight(DailyDungeonMode.Difficulty.Elite);
            };

            btnEntrustElite = FindInChild<Button>("btnEntrustElite");
            btnEntrustElite.onClick = delegate (GameObject o)
            {
                onEntrust(DailyDungeonMode.Difficulty.Elite);
            };
            SetBtnGoodsIcon(btnEntrustElite);
            //第三个按钮
            btnFightHard = FindInChild<Button>("btnFightHard");
            btnFightHard.onClick = delegate (GameObject o)
            {
                onFight(DailyDungeonMode.Difficulty.Hard);
            };

            btnEntrustHard = FindInChild<Button>("btnEntrustHard");
            btnEntrustHard.onClick = delegate (GameObject o)
            {
                onEntrust(DailyDungeonMode.Difficulty.Hard);
            };
            SetBtnGoodsIcon(btnEntrustHard);
            //关闭按钮
            Button btnClose = FindInChild<Button>("btnClose");
            btnClose.onClick = delegate (GameObject o)
            {
                CloseView();
            };

            // 构建高亮列表
            listBtnFight = new List<GameObject>();
            listBtnFight.Add(btnFightNormal.gameObject);
            listBtnFight.Add(btnFightElite.gameObject);
            listBtnFight.Add(btnFightHard.gameObject);

            listBtnEntrust = new List<GameObject>();
            listBtnEntrust.Add(btnEntrustNormal.gameObject);
            listBtnEntrust.Add(btnEntrustElite.gameObject);
            listBtnEntrust.Add(btnEntrustHard.gameObject);

            listStars = new List<UISprite>();
            string[] arr = new string[] { "starNormal", "starElite", "starHard" };

            // Children are named starNormal/0 to starHard/2; the outer loop keeps difficulty
            // order, giving index j * 3 + i.
            for (int j = 0; j < arr.Length; j++)
            {
                for (int i = 0; i < 3; i++)
                {
                    listStars.Add(FindInChild<UISprite>(arr[j] + "/" + i));
                }
            }

            //说明
            FindInChild<UIWidgetContainer>("rule").onClick = delegate (GameObject o)
            {
                // The rules window is keyed by the same activity id as this panel.
                RulesView.instance.ShowWindow((int)id);
            };

            btnAddTimes = FindInChild<Button>("btnAddTimes");
            btnAddTimes.onClick = onAddTimes;
            labelTimesDesc = FindInChild<UILabel>("timesDesc");
        }
        void onAddTimes(GameObject go)
        {
            // Price row 4779 holds one diam entry per purchase, and the number already bought
            // indexes the next price.
            SysPriceVo sd = BaseDataMgr.instance.GetDataById<SysPriceVo>(4779);

            uint buyCount = Singleton<DailyDungeonMode>.Instance.BuyCountEXP;

            // Once purchases reach the table length no more can be bought; for example, with 3
            // entries and BuyCountEXP 3, the message is shown and nothing is sent.
            if (sd.diam.Length <= buyCount)
            {
                MessageManager.Show(LanguageManager.GetWord("DailyDungeonEnterView_500"));
                return;
            }

            ConfirmMgr.Instance.ShowCommonAlert(
                string.Format(LanguageManager.GetWord("DailyDungeonEnterView_600"), sd.diam[buyCount])
                , "OK_CANCEL"
                , delegate ()
                {
                    // The new count comes back through DailyDungeonMode.UpdateExpBuyCount, which
                    // raises UPDATE_BUY_COUNT_EXP and reaches updateCount via DataUpdated.
                    Singleton<DailyDungeonControl>.Instance.BuyExpCount();
                });
        }

        protected override void HandleAfterOpenView()
        {
            SysDailyActivityVo sva = BaseDataMgr.instance.GetDataById<SysDailyActivityVo>(id);
            labelTitle.text = sva.name;

            SysDailyActivityDungeonVo data = BaseDataMgr.instance.GetDataById<SysDailyActivityDungeonVo>(id);
            SysMapVo mapVo = BaseDataMgr.instance.GetMapVo(data.map_id[0]);
            // Asks for progress using the subtype of the activity's first map; the reply comes
            // back later as UPDATE_INFO and fills stars, counts and button layout in updateInfo.
            Singleton<DailyDungeonControl>.Instance.GetInfo((uint)mapVo.subtype);

            // need_lvl entries line up one-to-one with the difficulty slots in listLabelLv,
            // listIcon and listStars.
            for (int i = 0; i < data.need_lvl.Length; i++)
            {
                if (MeVo.instance.Level < data.need_lvl[i])
                {
                    NGUITools.SetActive(listLabelLv[i], true);

                    listLabelLv[i].text = string.Format(LanguageManager.GetWord("DailyDungeonEnterView_100"), data.need_lvl[i]);
                    listIcon[i].spriteName = iconUrl[i] + "2";
                    // The parent of a difficulty's first star is its star row, so this hides the
                    // whole row while that difficulty is locked.
                    listStars[i * 3].gameObject.transform.parent.gameObject.SetActive(false);
                }
                else
                {
                    NGUITools.SetActive(listLabelLv[i], false);
                    listIcon[i].spriteName = iconUrl[i] + "1";
                    listStars[i * 3].gameObject.transform.parent.gameObject.SetActive(true);
                }
            }
            adaptView();
        }
        void adaptView()
        {
            // 136 is the id IsExpDungeon(int) checks; only that activity gets the buy-times button
            // and its description.
            if (id == 136)
            {
                labelTimesDesc.text = LanguageManager.GetWord("DailyDungeonEnterView_700");
                btnAddTimes.SetActive(true);
            }
            else
            {
                labelTimesDesc.text = LanguageManager.GetWord("DailyDungeonEnterView_800");
                btnAddTimes.SetActive(false);
            }
        }

        public override void RegisterUpdateHandler()
        {
            // Must stay paired with CancelUpdateHandler so a destroyed view is not left subscribed
            // to the mode's events.
            Singleton<DailyDungeonMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
            Singleton<DailyDungeonMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<DailyDungeonMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
            Singleton<DailyDungeonMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            base.DataUpdated(sender, code);

            // Only the buy-count event matters here, because the other codes arrive through
            // DataUpdatedWithParam.
            if (sender == Singleton<DailyDungeonMode>.Instance && code==DailyDungeonMode.UPDATE_BUY_COUNT_EXP)
            {
                updateCount();
            }
        }

        void updateCount()
        {
            int totalCount = Singleton<DailyDungeonMode>.Instance.GetTimesTotal(id);

            if (id == 136)
            {
                // For 136 it shows remaining out of limit plus bought; for example remainExp 2,
                // limit 3 and 1 bought gives "2/4".
                labelTimes.text =
                    Singleton<DailyDungeonMode>.Instance.remainExp +
                    "/" +
                    (totalCount + Singleton<DailyDungeonMode>.Instance.BuyCountEXP);
            }
            else
            {
                // Other activities show used out of limit; for example limit 3 and data.remain 1
                // gives "2/3".
                labelTimes.text = (totalCount - data.remain) + "/" + totalCount;
            }
        }

        void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (sender == Singleton<DailyDungeonMode>.Instance && code == DailyDungeonMode.UPDATE_INFO)
            {
                // The payload is cast with as, so a param of another type reaches updateInfo as
                // null.
                updateInfo(param as DailyDungeonInfoVo);
            }
        }

        void updateInfo(DailyDungeonInfoVo vo)
        {
            // Stored before updateCount runs, because its non-136 branch reads data.remain.
            data = vo;
            updateCount();
            for (int i = 0; i < vo.list.Count; i++)
            {
                PCustomDataType.PDungeonDailyInfo info = vo.list[i];

                // Maps each server entry back to a difficulty slot; a map id not in this
                // activity's map_id list falls back to Normal.
                byte diff = (byte)Singleton<DailyDungeonMode>.Instance.GetDifficulty(id, info.mapid);

                // Three stars unlock entrust: its button appears and the fight button moves to the
                // pos layout, otherwise it is hidden and the fight button uses pos2.
                if (info.grade >= 3)
                {
                    listBtnEntrust[diff].SetActive(true);
                    listBtnFight[diff].transform.localPosition = new Vector3(pos[diff], -155);
                }
                else
                {
                    listBtnEntrust[diff].SetActive(false);
                    listBtnFight[diff].transform.localPosition = new Vector3(pos2[diff], -155);
                }

                for (int j = 0; j < 3; j++)
                {
                    int index = diff * 3 + j;
                    // Stars below the grade are lit; for example grade 2 on Hard lights indexes 6
                    // and 7 and leaves 8 unlit.
                    if (j < info.grade)
                    {
                        listStars[index].spriteName = "star04";
                    }
                    else
                    {
                        listStars[index].spriteName = "star03";
                    }
                }
            }
        }

        // 挑战副本
        void onFight(DailyDungeonMode.Difficulty type)
        {
            curFightType = type;

            SysDailyActivityDungeonVo sd = BaseDataMgr.instance.GetDataById<SysDailyActivityDungeonVo>(id);
            // The level gate is checked again on click, since locked fight buttons are still
            // clickable.
            if (sd.need_lvl[(byte)type] > MeVo.instance.Level)
            {
                MessageManager.Show(LanguageManager.GetWord("DailyDungeonEnterView_200"));
                return;
            }

            Singleton<MapMode>.Instance.changeScene(Singleton<DailyDungeonMode>.Instance.GetMapId(id, curFightType));
        }

        // 秒杀
        void onEntrust(DailyDungeonMode.Difficulty type)
        {
            curEntrustType = type;

            // Entrust costs 5 of item 100002; with 3 in the bag the alert names a shortfall of 2.
            int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100002);

            if (count < 5)
            {
                // Even when short, confirming with OK still calls entrust; only Cancel drops the
                // request.
                ConfirmMgr.Instance.ShowCommonAlert2(
                    LanguageManager.GetWord("DailyDungeonEnterView_300") + (5 - count) + LanguageManager.GetWord("DailyDungeonEnterView_400"),
                    string.Empty,
                    entrust,
                    LanguageManager.GetWord("ConfirmView.Ok"),
                    null,
                    LanguageManager.GetWord("ConfirmView.Cancel"));
            }
            else
            {
                entrust();
            }
        }

        void entrust()
        {
            // Requests a quick clear of the remembered difficulty's map with a count of 1.
            Singleton<CopyPointMode>.Instance.ApplyFastFight(
                Singleton<DailyDungeonMode>.Instance.GetMapId(id, curEntrustType), 1);
        }

        public void Open(uint panelId)
        {
            // id must be set before base.OpenView so panelID and HandleAfterOpenView read the
            // right activity.
            id = panelId;

            base.OpenView();
        }

        /// <summary>
        /// Same value as the literal 5 that onEntrust compares the bag count against.
        /// </summary>
        const int SD_USE_NUM = 5;

        /// <summary>
        /// 设置按钮的图标
        /// </summary>
        /// <param name="btn"></param>
        private void SetBtnGoodsIcon(Button btn)
        {
            UISprite icon = btn.FindInChild<UISprite>("icon");
            icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            icon.spriteName = 100002u.ToString();
        }
        /// <summary>
        /// Left empty so calling OpenView on this view does nothing; Open(panelId) is the entry
        /// point that sets id and then calls base.OpenView.
        /// </summary>
        public override void OpenView()
        {
        }
    }
}
