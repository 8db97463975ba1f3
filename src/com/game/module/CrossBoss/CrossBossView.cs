/*
 * Shows the cross-server boss panel for the player's level bracket: the boss model and name, the
 * level range, three reward icons for the player's job, and an entry button. On opening it picks
 * the config row. While the event runs, Update redraws the entry countdown every frame from
 * CrossBossMode.EndTime. UPDATE_TIME events from CrossBossMode enable or disable the button.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.module.map;
using com.game.module.test;
using com.game.Public.Rules;
using com.game.utils;
using com.game.vo;
using UnityEngine;

namespace com.game.module.CrossBoss
{
    class CrossBossView : BaseView<CrossBossView>
    {
        private MonsterContainer monsterContainer;
        private UILabel labLevel; // 等级
        private UILabel labTime; // 时间
        private UILabel labBossName;
        private UILabel labIntoTime;
        private List<ItemContainer> rewards;

        override public ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        override public string url
        {
            get { return "UI/CrossBoss/CrossBossView.assetbundle"; }
        }

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        override public bool isDestroy
        {
            get { return true; }
        }

        public override int panelID
        {
            get { return 195; }
        }

        Button btnGo;

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = delegate { CloseView(); };
            btnGo = FindInChild<Button>("btn_go");
            btnGo.onClick = OnBtnGo;
            monsterContainer = FindChild("monster").AddMissingComponent<MonsterContainer>().Init();
            labBossName = gameObject.FindInChild<UILabel>("bossName");
            labLevel = FindInChild<UILabel>("level");
            labTime = FindInChild<UILabel>("time");
            labIntoTime = FindInChild<UILabel>("intoTime");
            rewards = new List<ItemContainer>();
            // Reward slots are the children item1 to item3, shown at 60% scale.
            for (int i = 1; i <= 3; i++)
            {
                GameObject goCon = gameObject.FindChild("item" + i);
                ItemContainer scriptCon = goCon.AddMissingComponent<ItemContainer>();
                scriptCon.initContainer();
                scriptCon.gameObject.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
                rewards.Add(scriptCon);
            }
            FindInChild<UIWidgetContainer>("rule").onClick = delegate(GameObject o) { RulesView.instance.ShowWindow(panelID); };
        }

        void OnBtnGo(GameObject obj)
        {
            // The chosen row's id is used as a map id, the same one looked up as SysMapVo when the
            // row was picked.
            Singleton<MapMode>.Instance.changeScene(myCsvo.id, true);
        }

        SysCrossServerBossVo myCsvo;

        // 处理打开view后回调
        protected override void HandleAfterOpenView()
        {
            List<SysCrossServerBossVo> csList = BaseDataMgr.instance.GetDataListByType<SysCrossServerBossVo>();
            myCsvo = null;
            SysMonsterVo csMonster = null;
            int levelNum = 0; // 当前开启的排版
            int lastLevelNum = 0; // 下一个开启的排版
            // Walks the rows in table order and keeps the last one whose map level is at most the
            // player's, always keeping the first; the next row's level becomes the upper bound.
            // With levels 30, 50, 70: level 55 keeps 50 and shows 50–69, level 20 keeps 30 and
            // shows 30–49, and level 80 keeps 70 while lastLevelNum stays 0.
            foreach (SysCrossServerBossVo cs in csList)
            {
                SysMapVo mapVo = BaseDataMgr.instance.GetDataById<SysMapVo>(cs.id);
                if (mapVo.lvl > MeVo.instance.Level && myCsvo != null)
                {
                    lastLevelNum = mapVo.lvl;
                    break;
                }
                myCsvo = cs;
                levelNum = mapVo.lvl;
                csMonster = BaseDataMgr.instance.GetDataById<SysMonsterVo>(cs.monster);
            }
            labBossName.text = csMonster.name;
            monsterContainer.setMonster(myCsvo.monster, ViewLayer.TopUILabyer, true);
            // lastLevelNum is 0 when no higher row exists, so the top bracket gets the
            // single-level text.
            if (lastLevelNum > levelNum)
            {
                labLevel.text = string.Format(LanguageManager.GetWord("CrossBossView_100"),levelNum, (lastLevelNum-1));
            }
            else
            {
                labLevel.text = string.Format(LanguageManager.GetWord("CrossBossView_200"), levelNum);
            }
            // show_reward is indexed by job minus 1, and only its first three ids are shown, one
            // per slot.
            uint[] rewardArr = myCsvo.show_reward[MeVo.instance.job - 1];
            for (int i = 0; i < rewards.Count; i++)
            {
                rewards[i].setGoods(rewardArr[i], 0, true);
                rewards[i].updateGoodsSprite();
            }
            UpdateTime();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<CrossBossMode>.Instance.dataUpdated += dataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<CrossBossMode>.Instance.dataUpdated -= dataUpdated;
        }

        private void dataUpdated(object sender, int code)
        {
            // Only CrossBossMode is subscribed, so the sender is not checked.
            switch (code)
            {
                case CrossBossMode.UPDATE_TIME:
                    UpdateTime();
                    break;
            }
        }

        public override void Update()
        {
            if (Singleton<CrossBossMode>.Instance.IsStart)
            {
                // The countdown is clamped at 0 and truncated to whole seconds before formatting.
                float lastTime = (Singleton<CrossBossMode>.Instance.EndTime - Time.realtimeSinceStartup);
                if (lastTime < 0)
                {
                    lastTime = 0;
                }
                labIntoTime.text = LanguageManager.GetWord("CrossBossView_300") + TimeUtil.GetTimeHhmmss3((int)lastTime);
            }
        }

        void UpdateTime()
        {
            // The go button is usable only while the event runs; otherwise the countdown label
            // shows the not-started text.
            btnGo.isEnabled = Singleton<CrossBossMode>.Instance.IsStart;
            if (!Singleton<CrossBossMode>.Instance.IsStart)
            {
                labIntoTime.text = LanguageManager.GetWord("CrossBossView_400"); 
            }
        }
    }
}
