/*
 * Drives the result panel shown after a dungeon battle: it reads the award from AwardMode,
 * animates the stars, the clear time and the dropped items, and then lets the player claim the
 * rewards or, when the award allows a draw, flip cards for a bonus. Control moves through vp_Timer
 * callbacks: HandleAfterOpenView leads to ShowAwardAnim and ShowDrogItem, and the close or double
 * button leads into playCardsAnim, CardsOnClick and openAllCards before CloseOnClick claims the
 * reward. The steps share the awards object, the list of opened card indices and the hadShuffle
 * and hadDraw flags, which gate card clicks. One timer handle runs five-second countdowns that
 * press the current button if the player waits. Team dungeons also show a table of member ratings
 * with like buttons.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using com.game.consts;
using com.game.module.test;
using com.game.module.map;
using com.game.module.Guide;
using com.game.manager;
using com.game.utils;
using com.game.sound;
using com.game.vo;
using com.game.module.effect;
using com.game.Public.Message;
using com.game.module.DamageInfo;
using com.game.module.Guide.GuideLogic;
using com.game.data;
using com.net.debug;
using Com.Game.Module.Boss;
using com.game;
using Com.Game.Module.Exploration;
using Assets.Scripts.com.game.module.copy;
using Assets.Scripts.com.game.module.DungeonEnter;
using com.game.module.SurviveDungeon;
using Com.Game.Module.TeamCopy;

namespace Com.Game.Module.Copy {
    /**
     * 副本战斗结算界面
     */
    public class CopyAwardView : BaseView<CopyAwardView> {
        #region 界面元素
        /// <summary>
        /// Number of card slots, named "cards/1" to "cards/5" in the prefab; playCardsAnim and
        /// getRandomArr also hard-code five.
        /// </summary>
        private const byte cardsCount = 5;

        public override string url {
            get {
                return "UI/Copy/CopyAwardView.assetbundle";
            }
        }

        public override com.game.module.test.ViewLayer layerType {
            get {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool IsFullUI {
            get {
                return false;
            }
        }

        public override bool isDestroy {
            get {
                return true;
            }
        }

        public override bool waiting {
            get {
                return false;
            }
        }

        /// <summary>
        /// Action an auto-step countdown runs when it reaches zero, in place of a click.
        /// </summary>
        private delegate void AutoStepDelegate();

        // 顶部遮罩层
        GameObject topMask;

        //顶部物件
        GameObject star1;
        GameObject star2;
        GameObject star3;
        GameObject baseItemObj;
        GameObject cardsObj;
        GameObject topGo;
        GameObject awardItemsGo;
        GameObject bottomGo;
        GameObject bottomLabelsGo1;
        GameObject bottomLabelsGo2;
        /// <summary>
        /// Incremented once for each card opened in openOneCards.
        /// </summary>
        public int curGuideIndex;
        public int curGuideMax;
        UILabel ok_autoLabel;
        UILabel fan_autoLabel;
        public Button btn_ok;
        //继续
        public Button btn_damage;

        Button btnDouble;
        UILabel labelDoubleCost;

        //排名
        UIScrollView scrollView;
        UIGrid grid;
        UILabel txtTile;
        UILabel txtTime;
        UILabel txtShuchupinji;
        GameObject teamCopyRate;
        GameObject firstPassItem1;
        GameObject firstPassItem2;
        GameObject firstPassTag1;
        GameObject firstPassTag2;

        //翻牌
        List<Transform> cards = new List<Transform>();
        public List<Button> cardButtons = new List<Button>();

        //动画
        TweenPlay tweenStar1;
        TweenPlay tweenStar2;
        TweenPlay tweenStar3;
        TweenScale tweenScaleTop;

        /// <summary>
        /// Zero-based indices of the cards opened so far, in click order; its Count also picks the
        /// next entry of awards.cardList to reveal.
        /// </summary>
        List<int> openCardList;

        /// <summary>
        /// Set once the allowed number of cards has been opened; after that CardsOnClick ignores
        /// clicks, and the close and double buttons claim rewards instead of starting a draw.
        /// </summary>
        bool hadDraw;
        /// <summary>
        /// Set only when the shuffle tweens in playCardsAnim have run back; until then card clicks
        /// are ignored.
        /// </summary>
        bool hadShuffle;
        AwardVo awards;
        #endregion

        #region 流程控制

        /// <summary>
        /// Lists are rebuilt here so that a reopened view does not keep Transforms from a destroyed
        /// instance (isDestroy is true).
        /// </summary>
        protected override void Init() {
            openCardList = new List<int>();
            cards = new List<Transform>();
            cardButtons.Clear();

            topMask = FindChild("toppanel");

            topGo = FindChild("win/top");
            awardItemsGo = FindChild("win/awardItems");
            bottomGo = FindChild("win/bottom");
            cardsObj = FindChild("cards");

            bottomLabelsGo1 = FindChild("win/bottom/labels1");
            bottomLabelsGo2 = FindChild("win/bottom/labels2");

            ok_autoLabel = FindInChild<UILabel>("win/bottom/btn_close/autolabel");
            fan_autoLabel = FindInChild<UILabel>("win/autolabel");

            btn_ok = FindInChild<Button>("win/bottom/btn_close");
            btn_ok.onClick = CloseOnClick;
            btn_damage = FindInChild<Button>("win/bottom/btn_damage");
            btnDouble = FindInChild<Button>("win/bottom/btn_double");
            btnDouble.onClick = onDoubleGet;
            labelDoubleCost = FindInChild<UILabel>("win/bottom/btn_double/diamond");

            tweenScaleTop = FindInChild<TweenScale>("win/top");

            star1 = FindChild("win/top/stars/1");
            star2 = FindChild("win/top/stars/2");
            star3 = FindChild("win/top/stars/3");
            tweenStar1 = star1.GetComponent<TweenPlay>();
            tweenStar2 = star2.GetComponent<TweenPlay>();
            tweenStar3 = star3.GetComponent<TweenPlay>();

            txtTile = FindInChild<UILabel>("win/top/title");
            txtTime = FindInChild<UILabel>("win/top/time");

            scrollView = FindInChild<UIScrollView>("win/awardItems/drogScrollView");
            grid = FindInChild<UIGrid>("win/awardItems/drogScrollView/grid");
            baseItemObj = FindChild("win/awardItems/drogScrollView/1");
            firstPassItem1 = FindChild("win/awardItems/firstPass/item1");
            firstPassItem2 = FindChild("win/awardItems/firstPass/item2");
            firstPassTag1 = FindChild("win/awardItems/firstPass/item1/tag");
            firstPassTag2 = FindChild("win/awardItems/firstPass/item2/tag");
            txtShuchupinji = FindInChild<UILabel>("teamCopyRate/teamCopyTxt");
            teamCopyRate = FindChild("teamCopyRate");

            // Each slot's clickable part is its "Beimian" child; buttons are added in slot order,
            // so cardButtons[i] belongs to cards[i].
            for (int i = 1; i <= cardsCount; i++) {
                cards.Add(FindInChild<Transform>("cards/" + i));

                Button btn;
                btn = NGUITools.FindChild(cards[i - 1].gameObject, "Beimian").GetComponent<Button>();
                btn.onClick = CardsOnClick;
                cardButtons.Add(btn);
            }

            ok_autoLabel.gameObject.SetActive(false);
            fan_autoLabel.gameObject.SetActive(false);
        }

        /// <summary>
        /// Same as CloseOnClick while a draw is still pending; after that it pays the diamond price
        /// for the doubled reward. In test mode it only closes the view.
        /// </summary>
        private void onDoubleGet(GameObject go) {
            this.cancelAutoStep();
            if (awards.canDraw && this.hadDraw == false) {

                this.btn_ok.SetActive(false);
                this.btn_damage.SetActive(false);
                this.btnDouble.SetActive(false);
                this.txtTile.text = LanguageManager.GetWord("CopyAwardView_700");//抽取卡片获得惊喜奖励
                playCardsAnim();
                playShowRateCard();
            }
            else {
                if (AwardMode.Instance.isTestMode) {
                    CloseView();
                    return;
                }

                // With too few diamonds only a message is shown, and the panel stays open.
                if (MeVo.instance.GetMoneyByType(StoreShopConst.MoneyType.Diamond) < GetExpDoubleGetCostByMap()) {
                    MessageManager.Show(LanguageManager.GetWord("CopyAwardView_1600"), MessageManager.ShowType.NORMAL);
                }
                else {
                    AwardMode.Instance.GetDoubleReward();
                    AwardControl.Instance.AwardEnd();
                }
            }
        }

        /// <summary>
        /// Price for doubling the reward: the exp dungeon prices from awards.exp, the gold dungeon
        /// from awards.gold, and every other map returns 0.
        /// </summary>
        public uint GetExpDoubleGetCostByMap() {
            if (DailyDungeonMode.Instance.IsExpDungeon()) {//中转站经验翻倍
                return DailyDungeonMode.Instance.GetExpDoublePrice(4701, awards.exp);
            }
            else if (DailyDungeonMode.Instance.IsGoldDungeon()) {//财富大陆获得翻倍
                return DailyDungeonMode.Instance.GetExpDoublePrice(4702, awards.gold);
            }

            return 0;
        }

        /// <summary>
        /// The sound clip is preloaded so that the first star sound does not wait on loading. The
        /// award UI must be filled before the rate table and the delayed animation read awards.
        /// </summary>
        protected override void HandleAfterOpenView() {
            base.HandleAfterOpenView();

            string path = SoundMgr.Instance.GetUISoundAssetPath("3013");
            AssetManager.Instance.LoadAsset<AudioClip>(path, null, "3013"); //音效预加载
            InitAwardUI();
            showTeamCopyRateView();
            vp_Timer.In(0.5f, ShowAwardAnim);
            SoundMgr.Instance.StopAll();

        }

        /// <summary>
        /// Drops references to the award and the grid, and for gold or exp copies it chooses the
        /// panel to open after leaving the copy.
        /// </summary>
        protected override void HandleBeforeCloseView() {
            EffectMgr.Instance.RemoveAllUIEffect();
            openCardList.Clear();
            cards.Clear();
            awards = null;
            grid = null;
            if (MapParser.Instance.IsGoldCopy)
                CopyMode.Instance.SetAfterExitCopyOpenPanel(137);
            else if (MapParser.Instance.IsExpCopy)
                CopyMode.Instance.SetAfterExitCopyOpenPanel(136);


        }
        #endregion

        #region 逻辑
        /// <summary>
        /// Reads the current award and resets the panel to its pre-animation state: bottom, items
        /// and cards hidden, only star1 enabled, flags cleared.
        /// </summary>
        void InitAwardUI() {
            btn_damage.label.text = LanguageManager.GetWord("CopyAwardView_100");
            btn_damage.onClick = DamageOnClick;
            awards = AwardMode.Instance.award;

            SysMapVo map = BaseDataMgr.instance.GetMapVo(awards.copyId);
            // Exploration copies show the grade as lit icons 1 to 3; for example grade 2 enables
            // icons 1 and 2 and hides icon 3.
            if (ExplorationMode.Instance.isExplorationCopy(awards.copyId)) {
                bottomLabelsGo1.SetActive(false);
                bottomLabelsGo2.SetActive(true);
                bottomLabelsGo2.FindInChild<UILabel>("label").text = string.Format(LanguageManager.GetWord("CopyAwardView_200"), string.Format("[279800]{0}[-]", awards.grade.ToString()));

                for (int i = 3; i > 0; i--) {
                    bottomLabelsGo2.FindChild(i.ToString()).SetActive(i <= awards.grade);
                }
            }
            else {
                bottomLabelsGo1.SetActive(true);
                bottomLabelsGo2.SetActive(false);

                // map.evaluation is parsed into ints; only the first value is used, in the last
                // branch, as the target clear time in seconds shown as mm:ss.
                int[] evaluations = StringUtils.GetArrayStringToInt(map.evaluation);
                if (DailyDungeonMode.Instance.IsExpDungeon()) {
                    bottomLabelsGo1.FindInChild<UILabel>("time").text = LanguageManager.GetWord("CopyAwardView_1200");
                    bottomLabelsGo1.FindInChild<UILabel>("label").text = string.Format(LanguageManager.GetWord("CopyAwardView_1300"), string.Format("[279800]{0}[-]", 3));
                }
                else if (DailyDungeonMode.Instance.IsGoldDungeon()) {
                    bottomLabelsGo1.FindInChild<UILabel>("time").text = LanguageManager.GetWord("CopyAwardView_1400");
                    bottomLabelsGo1.FindInChild<UILabel>("label").text = string.Format(LanguageManager.GetWord("CopyAwardView_1500"), string.Format("[279800]{0}[-]", 3));
                }
                else if (SurviveDungeonMode.Instance.IsInDungeon()) {
                    bottomLabelsGo1.FindInChild<UILabel>("time").text = LanguageManager.GetWord("CopyAwardView_1700");
                    bottomLabelsGo1.FindInChild<UILabel>("label").text = string.Format(LanguageManager.GetWord("CopyAwardView_400"), string.Format("[279800]{0}[-]", 3));
                }
                else {
                    string expect = string.Format("[279800]{0}[-]", TimeUtil.GetTimeMmss(evaluations[0]));
                    bottomLabelsGo1.FindInChild<UILabel>("time").text = string.Format(LanguageManager.GetWord("CopyAwardView_300"), expect); //通关时间小于{0}   
                    bottomLabelsGo1.FindInChild<UILabel>("label").text = string.Format(LanguageManager.GetWord("CopyAwardView_400"), string.Format("[279800]{0}[-]", 3));  //获得{0}星评价
                }
            }

            hadDraw = false;
            hadShuffle = false;
            txtTile.text = LanguageManager.GetWord("CopyAwardView_500");  //挑战成功
            star2.SetActive(false);
            star3.SetActive(false);
            bottomGo.SetActive(false);
            awardItemsGo.SetActive(false);
            cardsObj.SetActive(false);



            // The double button and its price appear only in daily dungeons.
            if (DailyDungeonMode.Instance.IsDailyDungeon()) {
                btnDouble.SetActive(true);
                uint price = GetExpDoubleGetCostByMap();
                labelDoubleCost.text = price.ToString();
            }
            else {
                btnDouble.SetActive(false);
            }

        }

        /// <summary>
        /// Exceptions from ShowStars are swallowed, so the camera reset and the later timers still
        /// run if a star animation fails.
        /// </summary>
        void ShowAwardAnim() {
            try {
                //播放音效
                ShowStars();
            }
            catch (Exception) {
            }
            MapControl.Instance.MyCamera.toNormal();

            //显示奖励显示其他奖品
            vp_Timer.In(0.6f, ShowTxtAward); //延迟0.6S后显示文字 
            vp_Timer.In(1f, ShowDrogItem); //延迟1秒显示奖励

        }

        /// <summary>
        /// Plays one star for each grade point, 0.3 s apart. When each star tween finishes, a
        /// matching effect object is enabled under its gray slot.
        /// </summary>
        void ShowStars() {
            //星星动画
            tweenScaleTop.PlayForward();
            if (awards.grade >= 1) {
                EventDelegate.Add(tweenStar1.onFinished, () => {
                    FindChild("win/top/stars/gray1/30042").SetActive(true);
                });
                star1.SetActive(true);
                tweenStar1.PlayForward();
                SoundMgr.Instance.PlayUIAudio("3013");
            }
            if (awards.grade >= 2) {
                vp_Timer.In(0.3f, () => {

                    EventDelegate.Add(tweenStar2.onFinished, () => {
                        FindChild("win/top/stars/gray2/30042").SetActive(true);
                    });
                    star2.SetActive(true);
                    tweenStar2.PlayForward();
                    SoundMgr.Instance.PlayUIAudio("3013", 0, true);
                });
            }
            if (awards.grade >= 3) {
                vp_Timer.In(0.6f, () => {
                    EventDelegate.Add(tweenStar3.onFinished, () => {
                        FindChild("win/top/stars/gray3/30042").SetActive(true);
                    });
                    star3.SetActive(true);
                    tweenStar3.PlayForward();
                    SoundMgr.Instance.PlayUIAudio("3013", 0, true);
                });
            }
        }



        void ShowTxtAward() {
            txtTime.text = LanguageManager.GetWord("CopyAwardView_600") + TimeUtil.GetTimeMmss((int)awards.time);
        }
        /// <summary>
        /// Gold and exp copies never auto-advance; the player must click.
        /// </summary>
        private bool canAutoStep() {
            if (MapParser.Instance.IsGoldCopy || MapParser.Instance.IsExpCopy) return false;
            return true;
        }
        /// <summary>
        /// Stops any running countdown and hides both countdown labels; each button handler calls
        /// it first so that a manual click is not followed by an automatic one.
        /// </summary>
        private void cancelAutoStep() {
            autoStepHandler.Cancel();
            ok_autoLabel.gameObject.SetActive(false);
            fan_autoLabel.gameObject.SetActive(false);
        }
        /// <summary>
        /// Shared by every auto step, so starting a new countdown or cancelling stops the previous
        /// one.
        /// </summary>
        vp_Timer.Handle autoStepHandler = new vp_Timer.Handle();
        /// <summary>
        /// Steps 1 and 3 count down on the OK button label and step 2 on the card label; any other
        /// step does nothing. The label first shows 5, then ticks one second apart show 4, 3, 2, 1,
        /// 0, and after the fifth tick iterator becomes -1 and the callback runs, so the action
        /// happens about five seconds later.
        /// </summary>
        private void doAutoStep(int step, AutoStepDelegate callback) {
            if (!canAutoStep()) return;
            autoStepHandler.Cancel();
            if (step == 1 || step == 3) {
                ok_autoLabel.gameObject.SetActive(true);
                int iterator = 5 - 1;
                okAutoHandler(ok_autoLabel, iterator + 1);
                //开始倒计时
                vp_Timer.In(1f, () => {
                    okAutoHandler(ok_autoLabel, iterator);
                    iterator--;
                    if (iterator < 0) {
                        //直接 等于 点击一次
                        callback.Invoke();
                    }
                }, 5, autoStepHandler);

            }
            else if (step == 2) {
                fan_autoLabel.gameObject.SetActive(true);
                int iterator = 5 - 1;
                okAutoHandler(fan_autoLabel, iterator + 1);
                //开始倒计时
                vp_Timer.In(1f, () => {
                    okAutoHandler(fan_autoLabel, iterator);
                    iterator--;
                    if (iterator < 0) {
                        //直接 等于 点击一次
                        callback.Invoke();
                    }
                }, 5, autoStepHandler);

            }
        }
        /// <summary>
        /// Picks the format text by which label is passed and puts the remaining seconds into it.
        /// </summary>
        void okAutoHandler(UILabel label, int iterator) {
            string word = label == ok_autoLabel ? LanguageManager.GetWord("CopyAwardView_810") : LanguageManager.GetWord("CopyAwardView_820");
            label.text = string.Format(word, iterator);
        }
        /// <summary>
        /// Builds the item grid: the first-pass item, the first three-star soul item, then one
        /// cloned cell for each drop. It then plays the "first" tags in turn and finally reveals
        /// the bottom buttons and starts the close countdown.
        /// </summary>
        void ShowDrogItem() {
            awardItemsGo.SetActive(true);
            TweenPlay twp1 = null;
            TweenPlay twp2 = null;
            //奖励item
            if (awards.isFirstPass && awards.firstRewardList.Count > 0) {
                // The first-pass cells are moved under the grid so that Reposition lays them out
                // before the drop cells.
                firstPassItem1.transform.parent = grid.gameObject.transform;
                ItemContainer item1 = NGUITools.AddMissingComponent<ItemContainer>(firstPassItem1).initContainer();
                item1.setGoods(awards.firstRewardList[0].goodsId);
                item1.setItemCount(awards.firstRewardList[0].num);
                item1.updateGoodsSprite();
                firstPassTag1.GetComponent<UISprite>().spriteName = "copy_first";
                twp1 = NGUITools.AddMissingComponent<TweenPlay>(firstPassTag1);
                firstPassTag1.SetActive(false);
            }
            if (awards.isFirstThreeStarPass && awards.soul > 0) {
                firstPassItem2.transform.parent = grid.gameObject.transform;
                ItemContainer item2 = NGUITools.AddMissingComponent<ItemContainer>(firstPassItem2).initContainer();
                item2.setGoods(900005);
                item2.setItemCount((uint)awards.soul);
                item2.updateGoodsSprite();
                firstPassTag2.GetComponent<UISprite>().spriteName = "copy_first3";
                twp2 = NGUITools.AddMissingComponent<TweenPlay>(firstPassTag2);
                firstPassTag2.SetActive(false);
            }

            if (awards.dropList.Count > 0) {

                addDropGoods();
            }

            UIPanel panel = FindInChild<UIPanel>("win/awardItems/drogScrollView");
            scrollView.ResetPosition(); //在更新显示前位置归零
            grid.Reposition(); //更新显示
            TweenPosition twp = FindInChild<TweenPosition>("win/awardItems");
            // When the cells fill less than the clip width they are centred; for example a
            // cellHeight of 100, 3 children and a clip width of 500 give an x offset of (500 -
            // 300) / 2 = 100.
            if (grid.cellHeight * grid.transform.childCount < panel.finalClipRegion.z) {
                grid.transform.localPosition = new Vector3((panel.finalClipRegion.z - grid.cellHeight * grid.transform.childCount) / 2, 0);
            }

            // Tags start after the items panel tween; each shown tag pushes the final step back,
            // by 0.2 s for the first and 0.25 s for the second.
            float delay_time = twp.duration;
            if (twp1) {
                vp_Timer.In(delay_time, () => {
                    topMask.SetActive(true);
                    // While it animates, the tag is moved under topMask so that it draws above the
                    // scroll panel; the final step moves it back under its item.
                    firstPassTag1.transform.parent = topMask.transform;
                    firstPassTag1.SetActive(true);
                    twp1.PlayForward();
                });
                delay_time += 0.2f;
            }
            if (twp2) {
                firstPassTag2.SetActive(true);
                vp_Timer.In(delay_time, () => {
                    topMask.SetActive(true);
                    firstPassTag2.transform.parent = topMask.transform;
                    firstPassTag2.SetActive(true);
                    twp2.PlayForward();
                });
                delay_time += 0.25f;
            }

            //播放动画
            vp_Timer.In(delay_time, () => {
                firstPassTag1.transform.parent = firstPassItem1.transform;
                firstPassTag1.SetActive(false);
                firstPassTag1.SetActive(true);
                firstPassTag2.transform.parent = firstPassItem2.transform;
                firstPassTag2.SetActive(false);
                firstPassTag2.SetActive(true);
                topMask.SetActive(false);
                bottomGo.SetActive(true);
                // Step 1 auto-closes after the countdown, which claims the reward or starts the
                // card draw.
                doAutoStep(1, () => {
                    CloseOnClick(null);
                });


            });
        }
        //检测引导
        void CheckGuide() {
            if (MeVo.instance.mapId == 20011 && !GuideModel.Instance.IsShowGuide && gameObject.activeInHierarchy) {
                GuideManager.Instance.CurrentGuideType = 999;
                GuideBase guideBase = GuideManager.Instance.GetGuideLogic(999);
                guideBase.BeginGuide();
            }
        }

        #region 事件处理
        /// <summary>
        /// Asks for panel type 67 with this copy's id to open after leaving the copy, then goes
        /// through the normal close path.
        /// </summary>
        private void FightAgainOnClick(GameObject go) {
            SysMapVo pMapVo = BaseDataMgr.instance.GetMapVo(awards.copyId);
            int copyType = 67;
            CopyMode.Instance.SetAfterExitCopyOpenPanel(copyType, awards.copyId);
            this.CloseOnClick(null);
        }

        private void DamageOnClick(GameObject go) {
            DamageInfoView.Instance.OpenView(true);
        }

        /// <summary>
        /// The first call with a pending draw switches to the card phase and hides the buttons.
        /// Later calls, or calls when no draw is allowed, claim the reward and end the award flow;
        /// test mode only closes the view.
        /// </summary>
        private void CloseOnClick(GameObject go) {
            this.cancelAutoStep();
            StatisLog.SendNewbieStep(10160);
            if (awards.canDraw && this.hadDraw == false) {

                this.btn_ok.SetActive(false);
                this.btn_damage.SetActive(false);
                this.btnDouble.SetActive(false);
                this.txtTile.text = LanguageManager.GetWord("CopyAwardView_700");//抽取卡片获得惊喜奖励
                playCardsAnim();
                playShowRateCard();
            }
            else {
                //test 功能无奖励，直接关闭窗口
                if (AwardMode.Instance.isTestMode) {
                    CloseView();
                    return;
                }

                AwardMode.Instance.getReward();
                AwardControl.Instance.AwardEnd();
            }
        }

        /// <summary>
        /// Clicks count only after the shuffle and before the draw ends. The clicked card is raised
        /// by 20 units; when the opened count reaches awards.canDrawCount, every other card is
        /// revealed and the draw is locked.
        /// </summary>
        private void CardsOnClick(GameObject go) {
            this.cancelAutoStep();
            if (this.hadShuffle == false || this.hadDraw)
                return;
            if (openCardList.Count < awards.canDrawCount) {
                Transform parent = go.transform.parent;
                parent.localPosition = new Vector3(parent.localPosition.x, parent.localPosition.y + 20);
                openOneCards(parent.gameObject);
                StatisLog.SendNewbieStep(10170);
                if (openCardList.Count >= awards.canDrawCount) { //抽中样本数
                    openAllCards();
                    hadDraw = true;
                }
            }

        }
        #endregion

        /// <summary>
        /// Reveals each unopened card without effect 44, then brings back the buttons and starts
        /// the step 3 countdown to close. On maps CopyMode treats as copy maps, the damage button
        /// turns into "fight again".
        /// </summary>
        private void openAllCards() {
            for (int i = 0; i < cards.Count; i++) {
                if (openCardList.IndexOf(i) == -1) {
                    openOneCards(cards[i].gameObject, false, false);
                }
            }

            this.btn_ok.SetActive(true);
            doAutoStep(3, () => {
                CloseOnClick(null);
            });
            this.btn_damage.SetActive(true);
            if (DailyDungeonMode.Instance.IsDailyDungeon()) {
                this.btnDouble.SetActive(true);
            }
            SysMapVo map = BaseDataMgr.instance.GetMapVo(awards.copyId);
            if (CopyMode.isCopyMap(map)) {
                this.btn_damage.label.text = LanguageManager.GetWord("CopyAwardView_800");//再次挑战
                this.btn_damage.onClick = FightAgainOnClick;
            }
        }

        /// <summary>
        /// The card index comes from the slot name, so "3" becomes 2, and an already opened slot is
        /// ignored. The reward shown is cardList[openCardList.Count], which depends on how many
        /// cards are already open and not on which slot was clicked; for example the first slot
        /// clicked always shows cardList[0].
        /// </summary>
        private void openOneCards(GameObject card, bool playEffect43 = false, bool playEffect44 = true) {
            int index = int.Parse(card.name) - 1;
            if (openCardList.IndexOf(index) != -1) return;

            curGuideIndex++;

			uint goodsId = awards.cardList[openCardList.Count].goodsId;
            uint count = awards.cardList[openCardList.Count].num;
            GameObject wrap = FindChild("cards/" + card.name + "/kapai/item");
            ItemContainer item = wrap.GetComponent<ItemContainer>();
            item.setGoods(goodsId);
            item.setItemCount(count);
            item.updateGoodsSprite();

            UILabel nameLabel = FindInChild<UILabel>("cards/" + card.name + "/kapai/itemName");
            string name; Color color;
            GoodsConst.GetNameColor(goodsId, out name, out color);
            nameLabel.text = name;
            nameLabel.color = color;

            openCardList.Add(index);


            //播放光效
            int quality = 0;
            // Quality 5 or higher turns on effect 43 and overrides the argument passed in; goods
            // id 900002 is forced to quality 0, so it never gets it.
            if (GoodsConst.IsEquip(goodsId)) {
                quality = BaseDataMgr.instance.getEquipVo(goodsId).color;
            }
            else {
                quality = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId).color;
                if (goodsId == 900002) {
                    quality = 0;
                }
            }

            if (quality >= 5) {
                playEffect43 = true;
            }
            else {
                playEffect43 = false;
            }
            playCardOpenOrCloseAnim(cards[index].gameObject, true, playEffect43, playEffect44);
            SoundMgr.Instance.PlayUIAudio("3014");

        }

        /// <summary>
        /// Clones the hidden template cell for each drop and names it by goods id; the scale and
        /// position are reset because reparenting keeps world transforms.
        /// </summary>
        private void addDropGoods() {
            for (int i = 0; i < awards.dropList.Count; i++) {
				uint goodsId = awards.dropList[i].goodsId;
				uint count = awards.dropList[i].num;
                GameObject go = GameObject.Instantiate(baseItemObj) as GameObject;
                go.SetActive(true);
                go.transform.parent = grid.gameObject.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                go.name = goodsId.ToString();
                ItemContainer item = NGUITools.AddMissingComponent<ItemContainer>(go).initContainer();
                item.setGoods(goodsId);
                item.setItemCount(count);
                item.updateGoodsSprite();
            }
        }
        #endregion

        #region 翻牌相关
        /**
         * 播放动画
         */
        void playCardsAnim() {
            bool[] showStrenArr = showDrawItem();
            EventDelegate.Callback onOpenCardAnimFinish = () => {
                vp_Timer.In(1.0f, () => {

                    doAutoStep(2, () => {
                        for (int i = 0; i < this.awards.canDrawCount; i++) {
                            CardsOnClick(cardButtons[i].gameObject);
                        }
                    });

                    for (int i = 0; i < cardsCount; i++) {
                        TweenPosition twPosition = cards[i].GetComponent<TweenPosition>();
                        vp_Timer.In(twPosition.duration + 0.2f, () => {
                            twPosition.PlayReverse();
                            vp_Timer.In(twPosition.duration, () => {
                                hadShuffle = true;
                            });
                        });

                        playCardOpenOrCloseAnim(cards[i].gameObject, false);
                        twPosition.PlayForward();
                    }
                    SoundMgr.Instance.PlayUIAudio("3014");

                });
            };

            // Before the shuffle, each face shows effect 43 only where showDrawItem flagged a
            // quality of 5 or higher, and effect 44 is turned off.
            for (int i = 0; i < 5; i++) {
                NGUITools.FindChild(cardsObj, (i + 1) + "/effect/30044").SetActive(false);
                NGUITools.FindChild(cardsObj, (i + 1) + "/effect/30043").SetActive(showStrenArr[i]);
            }

            awardItemsGo.SetActive(false);
            cardsObj.SetActive(true);
            TweenPosition tw = cardsObj.GetComponent<TweenPosition>();
            // The finish handler is added as one-shot, so it runs once per draw and does not pile
            // up.
            tw.AddOnFinished(new EventDelegate(onOpenCardAnimFinish), true);
            tw.PlayForward();
        }

        /// <summary>
        /// A flip is made by squashing x to 0 on one side and then growing the other. Opening
        /// shrinks the back (Beimian) and then grows the face (kapai); closing does the reverse.
        /// The follow-up handlers are one-shot, so repeated flips do not stack them. On open,
        /// effects 43 and 44 follow the flags; on close, both are turned off.
        /// </summary>
        void playCardOpenOrCloseAnim(GameObject card, bool isOpen, bool playEffect43 = false, bool playEffect44 = false) {
            GameObject beimian = NGUITools.FindChild(card, "Beimian");
            GameObject kapai = NGUITools.FindChild(card, "kapai");
            TweenScale backTween = beimian.GetComponent<TweenScale>();
            TweenScale faceTween = kapai.GetComponent<TweenScale>();

			TweenScale effectTween = NGUITools.FindInChild<TweenScale>(card, "effect");

            Vector3 small = new Vector3(0, 1.0f, 1.0f);
            backTween.ResetToBeginning();
            faceTween.ResetToBeginning();
			effectTween.ResetToBeginning();
            if (isOpen) {
                beimian.transform.localScale = backTween.from = Vector3.one;
                backTween.to = small;
                kapai.transform.localScale = faceTween.from = small;
                faceTween.to = Vector3.one;

                EventDelegate.Add(backTween.onFinished, () => {
                    faceTween.PlayForward();
					effectTween.PlayReverse();
                    NGUITools.FindChild(card, "effect/30043").SetActive(playEffect43);
                    NGUITools.FindChild(card, "effect/30044").SetActive(playEffect44);
                }, true);
                backTween.PlayForward();
				effectTween.PlayForward();
            }
            else {
                beimian.transform.localScale = backTween.from = small;
                backTween.to = Vector3.one;
                kapai.transform.localScale = faceTween.from = Vector3.one;
                faceTween.to = small;
                EventDelegate.Add(faceTween.onFinished, () => {
                    backTween.PlayForward();
					effectTween.PlayReverse();
                    NGUITools.FindChild(card, "effect/30043").SetActive(false);
                    NGUITools.FindChild(card, "effect/30044").SetActive(false);
                }, true);
                faceTween.PlayForward();
				effectTween.PlayForward();
            }
        }

        /// <summary>
        /// Writes cardList entries to slots in a random order and returns, for each slot, whether
        /// the goods have color 5 or higher; goods id 900002 is never flagged. The indexing assumes
        /// cardList holds exactly five entries, because the order array has five values and
        /// playCardsAnim reads five flags.
        /// </summary>
        bool[] showDrawItem() {
            GameObject wrap;
            uint goodsId;
            uint count;
            int[] openSortArr = getRandomArr(); //抽中的卡的顺序
            bool[] showStreatchEffectArr = new bool[this.awards.cardList.Count];
            for (int i = 0; i < this.awards.cardList.Count; i++) {
                goodsId = this.awards.cardList[openSortArr[i]].goodsId;
                count = this.awards.cardList[openSortArr[i]].num;
                wrap = FindChild("cards/" + (i + 1) + "/kapai/item");
                ItemContainer item = NGUITools.AddMissingComponent<ItemContainer>(wrap).initContainer();
                item.setGoods(goodsId);
                item.setItemCount(count);
                item.updateGoodsSprite();
                UILabel nameLabel = FindInChild<UILabel>("cards/" + (i + 1) + "/kapai/itemName");
                bool showStrengthEfeect;
                if (GoodsConst.IsBaseGoods(goodsId)) {
                    SysItemVo ivo = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
                    nameLabel.text = ivo.name;
                    showStrengthEfeect = ivo.color >= 5;
                    if (goodsId == 900002) showStrengthEfeect = false;
                }
                else {
                    SysEquipVo evo = BaseDataMgr.instance.GetDataById<SysEquipVo>(goodsId);
                    nameLabel.text = evo.name;
                    showStrengthEfeect = evo.color >= 5;
                }
                showStreatchEffectArr[i] = showStrengthEfeect;
                string name; Color color;
                GoodsConst.GetNameColor(goodsId, out name, out color);
                // The name set from the item or equipment table is replaced here by the name and
                // colour from GoodsConst.
                nameLabel.text = name;
                nameLabel.color = color;

            }
            return showStreatchEffectArr;
        }

        /// <summary>
        /// Walks positions 4 down to 1 and swaps each with a random index from 0 to 4, which
        /// returns some ordering of 0 to 4.
        /// </summary>
        public int[] getRandomArr() {
            int[] randomArr = { 0, 1, 2, 3, 4 };
            int rand, temp;
            for (int i = randomArr.Length - 1; i > 0; i--) {
                rand = UnityEngine.Random.Range(0, randomArr.Length);
                temp = randomArr[i];
                randomArr[i] = randomArr[rand];
                randomArr[rand] = temp;
            }
            return randomArr;
        }
        #endregion
        #region 队伍副本展示排名相关
        /// <summary>
        /// Only maps of type 5, subtype 2 show the table. Up to three members fill rows 0 to 2 and
        /// extra rows are hidden. Every other member gets a like button named by member id; the
        /// local player's own grade, matched by name, drives the rating line. With an empty list
        /// the table is left as it was.
        /// </summary>
        void showTeamCopyRateView() {
            SysMapVo sysMap = BaseDataMgr.instance.GetMapVo(awards.copyId);
            if (sysMap.type == 5 && sysMap.subtype == 2) {//多人副本类
                List<PCustomDataType.PMemberGrade> mg = TeamCopyMode.Instance.teamCopyRateList;

                if (mg.Count > 0) {
                    teamCopyRate.SetActive(true);
                    uint showRate = 0;
                    for (int i = 0; i < 3; i++) {
                        if (i < mg.Count) {
                            teamCopyRate.FindChild(i.ToString()).SetActive(true);
                            teamCopyRate.FindInChild<UILabel>(i + "/pinji").text = getRateColor(mg[i].grade);
                            teamCopyRate.FindInChild<UILabel>(i + "/name").text = mg[i].name;

                            teamCopyRate.FindInChild<UILabel>(i + "/shuchu").text = LanguageManager.GetWord("CopyAwardView_900") + mg[i].damage.ToString();


                            if (mg[i].name != MeVo.instance.Name) {
                                Button btn = teamCopyRate.FindInChild<Button>(i + "/zan");
                                btn.name = mg[i].id.ToString();
                                btn.SetActive(true);
                                btn.onClick = dianZan;
                            }
                            else {
                                showRate = mg[i].grade;
                            }

                        }
                        else {
                            teamCopyRate.FindChild(i.ToString()).SetActive(false);
                        }
                    }

                    showRateCard(showRate, txtShuchupinji);
                }
            }
            else {
                teamCopyRate.SetActive(false);
            }
        }

        void showRateCard(uint type, UILabel txtShuchupinji) {

            // The enum cast before a string prints the grade's name, so S gets the
            // CopyAwardView_1000 text and A the 1100 text. Lower grades, including 0 when the
            // player is not in the list, hide the label.
            if (type >= (uint)CopyDamageRateEnum.S) {
                txtShuchupinji.text = string.Format("[FED600]{0}[-]", (CopyDamageRateEnum)type + LanguageManager.GetWord("CopyAwardView_1000"));
            }
            else if (type >= (uint)CopyDamageRateEnum.A) {
                txtShuchupinji.text = string.Format("[FED600]{0}[-]", (CopyDamageRateEnum)type + LanguageManager.GetWord("CopyAwardView_1100"));
            }
            else {
                NGUITools.SetActive(txtShuchupinji, false);
            }
        }

        /// <summary>
        /// Maps S, A and B to coloured letters; any other value, unknown ones included, shows as a
        /// green C.
        /// </summary>
        string getRateColor(byte rateNum) {
            switch (rateNum) {
                case (byte)CopyDamageRateEnum.S:
                    return "[FED600]S[-]";
                case (byte)CopyDamageRateEnum.A:
                    return "[da08f3]A[-]";
                case (byte)CopyDamageRateEnum.B:
                    return "[1094e9]B[-]";
                default:
                    return "[279800]C[-]";
            }
        }

        /// <summary>
        /// The button name holds the member id set in showTeamCopyRateView; the button is hidden
        /// after sending, so each member can be liked once per showing.
        /// </summary>
        void dianZan(GameObject go) {
            TeamCopyMode.Instance.Request49_15(UInt64.Parse(go.name));
            go.SetActive(false);
        }

        /// <summary>
        /// Slides the rating label in only if showRateCard left it visible.
        /// </summary>
        void playShowRateCard() {

            if (txtShuchupinji.gameObject.activeSelf) {
                TweenPosition rateCardMove = FindInChild<TweenPosition>("teamCopyRate/teamCopyTxt");
                rateCardMove.PlayForward();
            }

        }
        #endregion
    }
}
