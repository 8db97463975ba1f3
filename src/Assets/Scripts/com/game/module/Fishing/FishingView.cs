/*
 * Runs the fishing screen. When the server accepts a start request, a swing animation plays, and
 * then a ring grows and shrinks at random through a TweenScale. Each frame, AlphaControl watches
 * the ring's scale; within 5 of 85 it makes the ring opaque and calls slowingScale, which eases
 * the ring to 85 and sets HOOK. The next click sends a stop whose result is 1 only inside that
 * band, and the stop reply opens a catch and reward window. FishState decides which clicks count,
 * and the FishingRandomScale and restartFishingTween timers are cancelled whenever the ring must
 * halt.
 */
using PCustomDataType;
using Proto;
using System;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.utils;
using UnityEngine;
using com.game.Public.Rules;

/// <summary>
/// Watches the ring every frame. this.scale is a latch that holds value while the ring is inside
/// the band of plus or minus 5 and 0 while it is outside, so slowingScale fires once per entry and
/// the alpha is rewritten only on a change. With a value of 85, an x scale of 88 enters the band
/// and 91 leaves it.
/// </summary>
internal class AlphaControl : UnityEngine.MonoBehaviour
{
    private SpriteRenderer render;
    private GameObject go;
    private float value;
    private float scale = -1.0f;
    private Assets.Scripts.com.game.module.Fishing.FishingView view;

    void Update()
    {
        if (go && go.activeSelf)
        {
            // This local shadows the latch field, so the comparisons below that use this.scale
            // refer to the field.
            float scale = go.transform.localScale.x;
            if (Math.Abs(scale - value) <= 5f)
            {
                if (this.scale != value)
                {
                    this.scale = value;
                    render.color = new Color(1f, 1f, 1f, 1f);
                    view.slowingScale();
                }
            }
            else
            {
                if (this.scale !=0f )
                {
                    this.scale = 0f;
                    render.color = new Color(1f, 1f, 1f, 0.5f);

                }
            }

        }
    }

    /// <summary>
    /// Until this is called, go is null and Update does nothing.
    /// </summary>
    public void setEffetGO(GameObject go, SpriteRenderer render, float value, Assets.Scripts.com.game.module.Fishing.FishingView view)
    {
        this.go = go;
        this.render = render;
        this.value = value;
        this.view = view;
    }
}

namespace Assets.Scripts.com.game.module.Fishing
{
    public class FishingView : BaseView<FishingView>
    {
        private const float STANDARD_VALUE = 85f;
        //动画相关
        private TweenScale tween;

        //鱼竿信息
        private UILabel baitAmount;
        //开始
        private Button start;
        //添加鱼饵
        private Button btnAdd;
        //购买矿饵界面
        private FishingBuyView buyView;
        //随机数
        private System.Random r;
        //钓鱼光圈
        private GameObject effect;

        //状态动画
        private FishState _state = FishState.FREE;

        private GameObject fishWindow;
        private UISprite fish1;
        private UISprite fish2;
        private UISprite fish3;
        private UISprite fish4;
        private UISprite fish5;
        private Button continueFish;
        private Button leave;
        private UILabel reward;

        //动画
        private UnityEngine.Animation animation;

        //光圈首次缩放变化值
        private int lastRandomValue;
        //光圈首次停止动画和钓鱼动画之间有一个切换的过度的动画
        //在缩放变化值上次记录时间和当前时间超一定时间之后
        //首次停止动画停止下次循环变化值将不会落在首次停止的StandardValue内
        //用该值判断最长等待时间限制
        private float startTweenTime;

        public FishingView() { }
        public override string url
        {
            get
            {
                return "UI/Fishing/FishingView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override int panelID
        {
            get
            {
                return 240;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Animations play only on an actual change and only while the view is open.
        /// READY_SWING_ROD and READY_DRAG have no clip; they only stop onStart from acting twice.
        /// </summary>
        private FishState state
        {
            get
            {
                return _state;
            }
            set
            {
                if (_state != value)
                {
                    _state = value;
                    if (!IsOpened)
                    {
                        return;
                    }
                    switch (_state)
                    {
                        // Entering FISHING is also what starts the ring, so any path that sets
                        // this state restarts the random scaling.
                        case FishState.FISHING:
                            playAnimation("Take 003");
                            startFishing();
                            break;
                        case FishState.DRAG:
                            playAnimation("Take 005");
                            break;
                        case FishState.SWING_ROD://挥竿动画
                            playAnimation("Take 002");
                            break;
                        case FishState.HOOK://停止动画
                            playAnimation("Take 004");
                            break;
                        case FishState.FREE://空闲动画
                            playAnimation("Take 001");
                            break;
                    }
                }
            }
        }

        private void playAnimation(string clipName)
        {
            if (animation && animation.GetClip(clipName) != null)
            {
                animation.Play(clipName);
            }
        }

        private void startFishing()
        {

            if (!IsOpened)
            {
                return;
            }
            // Existing FishingRandomScale timers are cancelled first so repeated calls don't stack
            // schedules. startTweenTime is reset so that the 2-second and 10-second limits in
            // FishingRandomScale count from this start.
            vp_Timer.CancelAll("FishingRandomScale");
            startTweenTime = Time.time;
            // Runs FishingRandomScale now and then at a 0.8 s interval, and each run picks a new
            // target for the ring.
            vp_Timer.In(0, FishingRandomScale, 0, 0.8f);
            tween.enabled = true;
            effect.SetActive(true);
        }

        private void stopFishingTween()
        {
            vp_Timer.CancelAll("FishingRandomScale");
            vp_Timer.CancelAll("restartFishingTween");
            tween.enabled = false;
            effect.SetActive(false);
        }
        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (go) => { CloseView(); };
            Button rule = FindInChild<Button>("rules");
            start = FindInChild<Button>("btn1");
            btnAdd = FindInChild<Button>("add");
            // The purchase window is built in addBait on first use.
            buyView = null;
            fishWindow = FindChild("fishing");
            fish1 = FindInChild<UISprite>("fishing/window/fish1");
            fish2 = FindInChild<UISprite>("fishing/window/fish2");
            fish3 = FindInChild<UISprite>("fishing/window/fish3");
            fish4 = FindInChild<UISprite>("fishing/window/fish4");
            fish5 = FindInChild<UISprite>("fishing/window/fish5");
            continueFish = FindInChild<Button>("fishing/window/btn1");
            leave = FindInChild<Button>("fishing/window/btn2");
            reward = FindInChild<UILabel>("fishing/window/reward");

            // The TweenScale and the effect GameObject belong to the same ring child, and both
            // stay off until startFishing.
            tween = FindInChild<TweenScale>("btn1/diaoyu_guanquan_1");
            tween.enabled = false;
            effect = FindChild("btn1/diaoyu_guanquan_1");
            effect.SetActive(false);
            baitAmount = FindInChild<UILabel>("batiAmount");

            rule.onClick = onRuleClick;
            start.onClick = onStart;
            btnAdd.onClick = addBait;
            continueFish.onClick = (e) => { fishWindow.SetActive(false); };
            leave.onClick = (e) => { CloseView(); };

            // AddMissingComponent keeps a single AlphaControl on the view's object, which receives
            // the ring, its SpriteRenderer, 85 as the target value and this view.
            NGUITools.AddMissingComponent<AlphaControl>(gameObject).setEffetGO(effect, FindInChild<UnityEngine.SpriteRenderer>("btn1/diaoyu_guanquan_1"), STANDARD_VALUE,this);

            animation = FindChild("BIP").GetComponent(typeof(Animation)) as Animation;
        }

        private void FishingRandomScale()
        {
            // Returns at once when the view is closed, so a timer that fires late has no effect.
            if (!IsOpened)
            {
                return;
            }
            if (r == null)
            {
                r = new System.Random();
            }
            //光圈值
            int resultValue = r.Next(1, 11);
            int fastFinishValue = 9;
            /*异步首次缩放变化值与后续的有区别
             * 后续变化有落在首次变化缩放变化值规定默认范围的值
             * 比后续快一点结束首次变化的缓动动画
             */
            if (resultValue >= fastFinishValue)
            {
                //当时间未超最大等待限制时间结束本次缩放变化
                if (Time.time - startTweenTime <= 2)
                {
                    //光圈变化值设置默认光圈必定不会超过默认光圈范围值
                    resultValue = 5;
                }
            }
            else
            {
                // After 10 seconds without a fast result, the next run is forced onto the fast
                // path, which caps the wait for a hook.
                if (Time.time - startTweenTime >= 10)
                {
                    resultValue = fastFinishValue;
                }
            }
            tween.from = effect.transform.localScale;
            float scaleValue = tween.from.x;
            // The base time per 30 units of scale is 0.6 s or 0.8 s, picked at random.
            float duration = 0.7f + ((r.Next(1, 3) == 1) ? 0.1f : -0.1f);
            float to = 0.0f;
            // The fast path eases straight to 85 at 0.3 s per 30 units: from 130 that takes 45 /
            // 30 * 0.3 = 0.45 s. The other targets, 96 to 103 when the ring is at 115 or more and
            // 126 to 133 otherwise, all lie above 90, outside the band that AlphaControl checks.
            if (resultValue >= fastFinishValue)
            {
                to = STANDARD_VALUE;
                duration = 0.3f;
            }
            else
            {
                if (scaleValue >= 115f)
                {

                    to = STANDARD_VALUE + resultValue + 10f;
                }
                else
                {
                    to = 125f + resultValue;
                }
            }
            tween.to = new Vector3(to, to, to);
            // The duration scales with distance, so the ring moves at a fairly steady speed: from
            // 100 to 130 at factor 0.8 the tween takes 30 / 30 * 0.8 = 0.8 s.
            tween.duration = Math.Abs(to - tween.from.x) / 30 * duration;
            tween.Replay(true);
        }

        private void addBait(GameObject go)
        {
            if (buyView == null)
            {
                GameObject buyMallObject = NGUITools.FindChild(this.gameObject, "buyMall");
               
                buyView = new FishingBuyView(buyMallObject);
            }
           
            SysPriceVo price = Singleton<FishingMode>.Instance.getBaitPrice();
            // The first diam entry is the unit price, and money selects the currency icon. go is
            // null when the POPUP_BUY_BAIT event opens this window.
            uint value = price.diam[0];
            buyView.OpenView(value, price.money, FishingMode.BAIT_ID);
        }

        private void disPlayFish()
        {
            FishingStopMsg_96_5 info = Singleton<FishingMode>.Instance.fishInfo;
            if (info == null)
            {
                return;
            }
            fishWindow.SetActive(true);
            UISprite[] all = new UISprite[] { fish1, fish2, fish3, fish4, fish5 };
            String qualityName = null;
            // Only the sprite whose 1-based position equals fishId stays visible, so a fishId
            // outside 1 to 5 hides all five.
            for (int i = 1; i <= all.Length; i++)
            {
                NGUITools.SetActive(all[i - 1], i == info.fishId);
            }
            // fishId values 1 to 4 get their own wording and colour, and any other value,
            // including 5, uses the default entry.
            switch (info.fishId)
            {
                case 1:
                    qualityName = String.Format("[1094e9]{0}[-]", LanguageManager.GetWord("FishingView_800"));
                    break;
                case 2:
                    qualityName = String.Format("[da08f3]{0}[-]", LanguageManager.GetWord("FishingView_900"));
                    break;
                case 3:
                    qualityName = String.Format("[ff7000]{0}[-]", LanguageManager.GetWord("FishingView_1000"));
                    break;
                case 4:
                    qualityName = String.Format("[ff0000]{0}[-]", LanguageManager.GetWord("FishingView_1100"));
                    break;
                default:
                    qualityName = String.Format("[1094e9]{0}[-]", LanguageManager.GetWord("FishingView_1200"));
                    break;
            }

            String rewards = string.Empty;
            foreach (PKeyValue item in info.reward)
            {
                string name, color;
                GoodsConst.GetNameColor(item.key, out name, out color);
                name = ColorUtils.GetColorText(color, name);
                // Each reward appends the coloured item name followed by the FishingView_600 text
                // filled in with the quantity.
                rewards += String.Format(name + LanguageManager.GetWord("FishingView_600"), item.val);
            }
            // fishId 5 uses a different sentence template; both templates take the quality text
            // and the reward list.
            if (info.fishId != 5)
            {
                rewards = String.Format(LanguageManager.GetWord("FishingView_300"), qualityName, rewards);
            }else{
                rewards = String.Format(LanguageManager.GetWord("FishingView_1300"), qualityName, rewards);
            }
            reward.text = rewards;
        }

        private void onStart(GameObject go)
        {
            // Clicks in any state other than FREE, FISHING or HOOK are ignored, which prevents a
            // second start or stop request while one is pending.
            if (state == FishState.FREE)
            {
                state = FishState.READY_SWING_ROD;//准备挥杆
                Singleton<FishingControl>.Instance.sendStart();
            }
            else if (state == FishState.FISHING || state == FishState.HOOK)
            {
                state = FishState.READY_DRAG;
                // The ring is frozen before onStop reads its scale, so the result reflects the
                // ring's size at the moment of the click.
                stopFishingTween();
                onStop(go);
            }
        }

        private void onStop(GameObject go)
        {
            float scale = effect.transform.localScale.x;
            byte result = 0;

            // Within 5 of 85 counts as a hit: a scale of 87 sends 1, and 92 sends 0.
            if (Math.Abs(scale - STANDARD_VALUE) <= 5)
            {
                result = 1;
            }
            Singleton<FishingControl>.Instance.sendStop(result);
        }

        protected override void HandleAfterOpenView()
        {
            // The count is blank until the 96_1 reply arrives and raises UPDATE_BAIT_NUM.
            baitAmount.text = string.Empty;
            Singleton<FishingControl>.Instance.sendBaitInfo();
            Singleton<FishingMode>.Instance.dataUpdated += DataUpdated;
        }

        protected override void HandleBeforeCloseView()
        {
            // Unsubscribing first stops later replies from reaching this view. Resetting to FREE
            // plays the idle clip and makes the next cast begin from idle.
            Singleton<FishingMode>.Instance.dataUpdated -= DataUpdated;
            state = FishState.FREE;
            stopFishingTween();
            vp_Timer.CancelAll("restartFishingTween");
        }

        private void DataUpdated(object sender, int code)
        {
            switch (code)
            {
                case FishingMode.UPDATE_BAIT_NUM://鱼竿数值
                    uint amount = Singleton<FishingMode>.Instance.baitAmount;
                    baitAmount.text = amount.ToString();
                    break;
                case FishingMode.START_FISHING://开始钓鱼
                    swingRod();
                    break;
                case FishingMode.START_FISHING_ERROR://开始钓鱼失败
                    state = FishState.FREE;
                    break;
                case FishingMode.POPUP_BUY_BAIT:
                    addBait(null);
                    break;
                case FishingMode.STOP_FISHING://结束钓鱼
                    state = FishState.DRAG;
                    // The catch window opens at once while the pull animation plays, and after 1 s
                    // the state returns to FREE so a new cast can start.
                    vp_Timer.In(1, delegate() { state = FishState.FREE; });
                    disPlayFish();
                    break;
            }
        }

        /// <summary>
        /// The swing animation gets 1.4 s before FISHING is set, and setting FISHING in turn starts
        /// the ring.
        /// </summary>
        private void swingRod() {
            state = FishState.SWING_ROD;//挥杆
            vp_Timer.In(1.4f, delegate()
            {
                state = FishState.FISHING;//开始钓鱼
            });
        }

        private void onRuleClick(GameObject go)
        {
            RulesView.instance.ShowWindow(LanguageManager.GetWord("RulesView_100"), 240);
        }

        /// <summary>
        /// AlphaControl calls this when the ring enters the band. Random scaling stops and the ring
        /// eases to 85 over 0.5 s. After the same 0.5 s, restartFishingTween resumes random scaling
        /// if the ring is still shown. The state becomes HOOK, which still lets onStart send a
        /// stop.
        /// </summary>
        public void slowingScale()
        {
            vp_Timer.CancelAll("FishingRandomScale");
            vp_Timer.CancelAll("restartFishingTween");
            tween.from = effect.transform.localScale;
            tween.to = new Vector3(STANDARD_VALUE, STANDARD_VALUE, STANDARD_VALUE);
            tween.duration = 0.5f;
            tween.Replay(true);
            vp_Timer.In(0.5f, restartFishingTween);
            state = FishState.HOOK;
        }
        private void restartFishingTween() {
            // The view may have closed, or a stop click may have hidden the ring, during the 0.5 s
            // delay; in either case nothing restarts.
            if (!IsOpened)
            {
                return;
            }
            if (effect.activeSelf)
            {
                startFishing();
            }
        }
    }
}
