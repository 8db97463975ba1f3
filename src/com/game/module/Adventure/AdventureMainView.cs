/*
 * Drives the adventure map screen. Init looks up its widgets and wires the buttons.
 * UpdateAdventures redraws the numbered stage flags and their chests from server data. The helper
 * methods open a stage, preview a chest while it is pressed, or ask the AdventureMode singleton
 * for a reward or a reset. HandleAfterOpenView hides the view and requests data, and the view
 * becomes active again when UpdateAdventures runs with the reply. A static flag set by ShowReset
 * holds back the reset prompt until an Update in which the view is active in the hierarchy.
 */
using System.Collections.Generic;
using Com.Game.Module.Waiting;
using com.game.Public.Confirm;
using com.game.Public.Rules;
using com.game.vo;
using UnityEngine;

namespace Com.Game.Module.Adventure
{
    public class AdventureMainView : com.game.module.test.BaseView<AdventureMainView>
    {
        private Button _btn_gz;
        private Button _btn_jl;
        private Button _btn_cz;
        private Button _closeButton;
        private UILabel _restTimes;

        //经过箭头
        private GameObject _jt;
        //奖杯
        private GameObject _showChest;

        private UILabel _goldText;

        private UILabel _remainTimeLabel;

        private UILabel labCurHp;
        private UISlider hpBar;

        /// <summary>
        /// Parent of the stage flags. In Init it gets a FollowGameObject that copies
        /// scrollViewGrid's position every frame, so the flags move with the scrolled background
        /// strip.
        /// </summary>
        private GameObject copysGrid;
        private GameObject scrollViewGrid;
        private UIScrollView mScrollView;

        /// <summary>
        /// One-shot hook: the next UpdateAdventures invokes it after drawing and then clears it.
        /// </summary>
        public EventDelegate.Callback UpdateCallback;

        public AdventureMainView()
        { }

        public override com.game.module.test.ViewLayer layerType
        {
            get { return com.game.module.test.ViewLayer.NoneLayer; }
        }

        /// <summary>
        /// After this, every widget reference is null, so Init must run again before any update
        /// method is called.
        /// </summary>
        public override void Destroy()
        {
            base.Destroy();
            _btn_gz = null;
            _btn_jl = null;
            _btn_cz = null;
            _closeButton = null;
            _restTimes = null;
            _remainTimeLabel = null;
            _jt = null;
            copysGrid = null;
            scrollViewGrid = null;
            mScrollView = null;
            _showChest = null;
            _goldText = null;
            labCurHp = null;
            hpBar = null;

        }

        public void Init()
        {
            _btn_gz = FindInChild<Button>("btn_gz");
            _btn_gz.onClick = (GameObject obj) =>
            {
                RulesView.instance.ShowWindow(20, null);
            };
            _btn_jl = FindInChild<Button>("btn_jl");
            _btn_jl.onClick = (GameObject obj) =>
            {

                com.game.module.test.Singleton<com.game.module.Mall.MallShopView>.Instance.OpenView(com.game.module.Mall.MallShopView.OpenType.Conversion, com.game.consts.StoreShopConst.StoreType.Currency);
            };
            _btn_cz = FindInChild<Button>("btn_cz");
            _btn_cz.onClick = AdventureReset;
            _closeButton = FindInChild<Button>("btn_close");
            _closeButton.onClick = (GameObject obj) =>
            {
                com.game.module.test.Singleton<AdventureControl>.Instance.CloseAdventureView();
            };
            _restTimes = FindInChild<UILabel>("Background/restTimes");
            _remainTimeLabel = FindInChild<UILabel>("Background/remainTime");
            _jt = FindChild("copys/grid/jtl");
            copysGrid = FindChild("copys/grid");
            scrollViewGrid = FindChild("scrollView/grid");
            mScrollView = FindInChild<UIScrollView>("scrollView");
            // Setting To runs one Update at once, so the flags line up with the scroll grid before
            // the first frame.
            copysGrid.AddMissingComponent<FollowGameObject>().To = scrollViewGrid.transform;
            // Makes the arrow sprite bob 30 units over half a second, ping-ponging forever.
            var tween = TweenPosition.Begin(FindChild("copys/grid/jtl/sprite"), 0.5f, new Vector3(0, 30));
            tween.method = UITweener.Method.PingPong;
            tween.style = UITweener.Style.Loop;
            _showChest = FindChild("ShowChest");
            _showChest.SetActive(false);
            _goldText = FindInChild<UILabel>("ShowChest/gold");
            labCurHp = FindInChild<UILabel>("hp/txt");
            hpBar = FindInChild<UISlider>("hp/hpBar");


        }

        /// <summary>
        /// Static, so ShowReset can be called without an instance. Update clears it the first time
        /// it finds the flag set and the view active.
        /// </summary>
        private static bool isShowReset = false;

        /// <summary>
        /// Shows an OK/Cancel dialog whose OK action is ApplyAdventureReset. When Price is above 0
        /// the price is put between two localized fragments; otherwise a fixed text is used. The
        /// obj argument is never read, so Update can pass null.
        /// </summary>
        private static void AdventureReset(GameObject obj)
        {
            if (com.game.module.test.Singleton<AdventureMode>.Instance.Price > 0)
            {
                ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("AdventureMainView_100") + com.game.module.test.Singleton<AdventureMode>.Instance.Price + LanguageManager.GetWord("AdventureMainView_200"), "OK_CANCEL"
                    , com.game.module.test.Singleton<AdventureMode>.Instance.ApplyAdventureReset, LanguageManager.GetWord("AdventureMainView_300"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
            }
            else
            {
                ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("AdventureMainView_400"), "OK_CANCEL"
                    , com.game.module.test.Singleton<AdventureMode>.Instance.ApplyAdventureReset, LanguageManager.GetWord("AdventureMainView_500"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
            }
        }

        public static void ShowReset()
        {
            isShowReset = true;
        }
        /// <summary>
        /// The flag is cleared before RestTimes is checked, so a request that comes in when no
        /// tries are left is dropped rather than kept pending.
        /// </summary>
        public override void Update()
        {
            if (isShowReset && this.gameObject.activeInHierarchy)
            {
                isShowReset = false;
                if (com.game.module.test.Singleton<AdventureMode>.Instance.RestTimes > 0)
                {
                    AdventureReset(null);
                }
            }
        }

        /// <summary>
        /// Shows the waiting view and hides this one while the info request is in flight.
        /// AdventureMode.SetMyAdventureInfo answers it by calling UpdateAdventures, which activates
        /// the view again.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            com.game.module.test.Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView();
            gameObject.SetActive(false);
            com.game.module.test.Singleton<AdventureMode>.Instance.ApplyAdventureInfo();
        }

        public void UpdteRestTimes(byte restTimes)
        {
            _restTimes.text = LanguageManager.GetWord("AdventureMainView_600") + restTimes;
        }

        /// <summary>
        /// Sorts the list in place by adventureId. It is AdventureMode's own ActiveAdventures, so
        /// the stored order changes too. Stage i is drawn on the button named i+1 under copys/grid,
        /// and stages without a matching button are skipped.
        /// </summary>
        public void UpdateAdventures(List<PCustomDataType.PAdventureInfo> activeAdventures)
        {
            if (this.gameObject == null)
            {
                return;
            }
            this.gameObject.SetActive(true);
            UpdateHp();
            _jt.SetActive(false);
            // Stays true until a finished stage with an unclaimed reward is met. Up to then every
            // Open stage is drawn as the current one; after it, Open stages are drawn like closed
            // ones.
            var first = true;
            activeAdventures.Sort(
                (al, ar) =>
                {
                    return al.adventureId.CompareTo(ar.adventureId);
                });
            // Once a group is hidden, showButtons stays false, so every later button is hidden too.
            var showButtons = true;
            for (var i = 0; i < activeAdventures.Count; i++)
            {
                PCustomDataType.PAdventureInfo info = activeAdventures[i];
                Button btn = FindInChild<Button>("copys/grid/" + (i + 1));
                if (btn != null)
                {
                    // box is the stage's chest button and block is its lock overlay, hidden here
                    // and shown again only for Close stages.
                    var box = NGUITools.FindInChild<Button>(btn.gameObject, "chest");
                    var block = NGUITools.FindChild(btn.gameObject, "Lock");
                    block.SetActive(false);
                    var isShu = false;
                    var p = i + 1;
                    // Every third stage (p = 3, 6, 9, ...) uses the yellow flag and "g" chest
                    // sprites; the rest use red.
                    if (p % 3 == 0)
                    {
                        isShu = true;
                    }
                    // At the start of each later group of three (p = 4, 7, 10 gives g = 1, 2, 3),
                    // this toggles marker y{g} on the flag grid against s{g} on the background. If
                    // that stage is neither Finish nor the current Open one, y{g} is shown and
                    // showButtons turns false.
                    if (i > 0 && p % 3 == 1)
                    {
                        var g = p / 3;
                        var y = NGUITools.FindChild(copysGrid, "y" + g);
                        var h = NGUITools.FindChild(scrollViewGrid, "s" + g);
                        if (info.status == (byte)PCustomDataType.EPAdventureStatus.Finish
                            || (info.status == (byte)PCustomDataType.EPAdventureStatus.Open && first))
                        {

                            y.SetActive(false);
                            h.SetActive(true);
                        }
                        else
                        {
                            showButtons = false;
                            y.SetActive(true);
                            h.SetActive(false);
                        }
                    }
                    btn.SetActive(showButtons);
                    if (isShu)
                    {
                        btn.background.spriteName = "huangqizi";
                        box.background.spriteName = "gboxclose";
                    }
                    else
                    {
                        btn.background.spriteName = "hongqizi";
                        box.background.spriteName = "boxclose";
                    }

                    // Buttons are reused on every refresh, so chest handlers are cleared before
                    // each branch adds only the ones it needs.
                    box.onPress = null;
                    box.onClick = null;
                    // Current stage: the arrow moves onto its flag, the flag opens the stage
                    // details, and pressing the chest shows its gold preview.
                    if (info.status == (byte)PCustomDataType.EPAdventureStatus.Open && first)
                    {
                        //当前开放的章节
                        _jt.SetActive(true);
                        _jt.transform.position = btn.transform.position;
                        btn.isEnabled = true;
                        // Copied into a loop-local so each closure keeps its own 1-based index. A
                        // for loop's i is a single variable shared by all iterations, so capturing
                        // i would leave every closure reading its final value.
                        var position = i + 1;
                        btn.onClick = (GameObject gameObject) =>
                        {
                            OpenPoints(info, position);
                        };

                        box.isEnabled = true;
                        box.onPress = (chest, isPress) =>
                        {
                            ShowChest(chest, info, isPress);
                        };
                        if (isShu)
                        {
                            btn.background.spriteName = "huangqizi2";
                        }
                        else
                        {
                            btn.background.spriteName = "hongqizi2";
                        }
                    }
                    else if (info.status == (byte)PCustomDataType.EPAdventureStatus.Close
                         || (info.status == (byte)PCustomDataType.EPAdventureStatus.Open && !first))
                    {
                        btn.isEnabled = false;
                        box.isEnabled = true;
                        box.onPress = (chest, isPress) =>
                        {
                            ShowChest(chest, info, isPress);
                        };
                        if (info.status == (byte)PCustomDataType.EPAdventureStatus.Close)
                        {
                            if (isShu)
                            {
                                btn.background.spriteName = "huangqizi2";
                            }
                            else
                            {
                                btn.background.spriteName = "hongqizi2";
                            }
                            btn.background.color = Color.white;
                            block.SetActive(true);
                        }
                    }
                    else if (info.status == (byte)PCustomDataType.EPAdventureStatus.Finish)
                    {
                        btn.isEnabled = true;
                        var position = i + 1;
                        btn.onClick = (GameObject gameObject) =>
                        {
                            OpenPoints(info, position);
                        };
                        if (info.rewardState == (byte)PCustomDataType.EPAdventureRewardStatus.Acquired)
                        {
                            //已领取
                            box.isEnabled = false;
                            box.background.color = Color.white;
                            if (isShu)
                            {
                                box.background.spriteName = "Gboxopen";
                            }
                            else
                            {
                                box.background.spriteName = "boxopen";
                            }
                        }
                        else
                        {
                            _jt.SetActive(true);
                            _jt.transform.position = box.transform.position;
                            first = false;
                            box.isEnabled = true;
                            box.onClick = (gameObject) =>
                            {
                                OpenChest(info);
                            };
                            if (isShu)
                            {
                                box.background.spriteName = "gboxclose2";
                            }
                            else
                            {
                                box.background.spriteName = "boxclose2";
                            }
                        }
                    }
                }
            }
            // The arrow keeps the last position set in the loop, and the scroll view recenters on
            // it only if it is shown.
            if (_jt.activeSelf)
            {
                CenterOn(_jt.transform);
            }
            if (UpdateCallback != null)
            {
                UpdateCallback();
                UpdateCallback = null;
            }
        }

        /// <summary>
        /// Draws current HP against the player's max. For example, CurHp 750 with Hp 1000 shows
        /// "750/1000" and fills the bar to 0.75.
        /// </summary>
        public void UpdateHp()
        {
            labCurHp.text = com.game.module.test.Singleton<AdventureMode>.Instance.CurHp + "/" + MeVo.instance.Hp;
            hpBar.value = com.game.module.test.Singleton<AdventureMode>.Instance.CurHp / (float)MeVo.instance.Hp;
        }

        /// <summary>
        /// Works out how far the panel must move to bring the target to the centre of the panel
        /// edges given, measured in the panel's local space. The x result is clamped between bounds
        /// built from the panel centre and the world span from marker s0 to s4, which the grid must
        /// contain. If a bound is hit, the whole position is replaced by it; y and z are then
        /// zeroed and the panel springs there at strength 8.
        /// </summary>
        private void CenterOn(Transform target, Vector3 panelL, Vector3 panelR)
        {
            if (target != null && mScrollView != null && mScrollView.panel != null)
            {
                Vector3 panelCenter = (panelL + panelR) * 0.5f;
                Transform panelTrans = mScrollView.panel.cachedTransform;
                Vector3 localTarget = panelTrans.InverseTransformPoint(target.position);
                Vector3 localCenter = panelTrans.InverseTransformPoint(panelCenter);
                Vector3 viewCenter = localTarget - localCenter;
                GameObject firstGrid = NGUITools.FindChild(scrollViewGrid, "s0");
                GameObject lastGrid = NGUITools.FindChild(scrollViewGrid, "s4");
                Vector3 maxPos = panelTrans.parent.InverseTransformPoint(panelCenter);
                Vector3 minPos = panelTrans.parent.InverseTransformPoint(panelCenter - (lastGrid.transform.position - firstGrid.transform.position) + (panelR - panelL));
                Vector3 pos = panelTrans.localPosition - viewCenter;
                if (pos.x < minPos.x)
                {
                    pos = minPos;
                }
                if (pos.x > maxPos.x)
                {
                    pos = maxPos;
                }
                pos.y = 0;
                pos.z = 0;
                SpringPanel.Begin(mScrollView.panel.cachedGameObject, pos, 8f);
            }
        }

        /// <summary>
        /// Recenters only when the target lies within 0.1 world units of the panel's left or right
        /// edge, or beyond it. NGUI's worldCorners lists bottom-left at index 0 and top-right at
        /// index 2, so only x is tested.
        /// </summary>
        private void CenterOn(Transform target)
        {
            if (mScrollView != null && mScrollView.panel != null)
            {
                Vector3[] fourCorner = mScrollView.panel.worldCorners;
                Vector3 targetPos = target.position;

                if (targetPos.x <= fourCorner[0].x + 0.1f || targetPos.x >= fourCorner[2].x - 0.1f)
                {
                    CenterOn(target, fourCorner[0], fourCorner[2]);
                }
            }
        }


        /// <summary>
        /// Formats the time as zero-padded minutes and seconds, with no hour field. For example,
        /// 125 gives "02:05" and 6000 gives "100:00".
        /// </summary>
        public void UpdateRemainTimeValue(uint leftSecond)
        {
            if (_remainTimeLabel == null)
            {
                return;
            }
            if (leftSecond < 0)
                leftSecond = 0;

            uint minuteV = leftSecond / 60;
            string min = minuteV < 10 ? "0" + minuteV : minuteV + string.Empty;
            uint secondV = leftSecond % 60;
            string sec = secondV < 10 ? "0" + secondV : secondV + string.Empty;
            _remainTimeLabel.text = min + ":" + sec;
        }

        /// <summary>
        /// Shows the preview while the chest is held and hides it on release. The gold shown is the
        /// stage's gold_reward times OldLevel. When the popup lands right of its parent's centre
        /// (local x &gt; 0), it is shifted left by its background's width, so 150 with width 200
        /// becomes -50.
        /// </summary>
        void ShowChest(GameObject chest, PCustomDataType.PAdventureInfo info, bool isPress)
        {
            if (!isPress)
            {
                this._showChest.SetActive(false);
                return;
            }
            this._goldText.text = (com.game.manager.BaseDataMgr.instance.GetAdventure(info.adventureId).gold_reward * com.game.module.test.Singleton<AdventureMode>.Instance.OldLevel).ToString();
            this._showChest.SetActive(true);
            this._showChest.transform.position = chest.transform.position;
            Vector3 movePos = Vector3.zero;
            UISprite back = NGUITools.FindInChild<UISprite>(this._showChest, "background");


            if (_showChest.transform.localPosition.x > 0)
            {
                movePos.x = back.width;
            }
            _showChest.transform.localPosition -= movePos;
        }
        /// <summary>
        /// Index and info must be set on the singleton before OpenView, because the opponent setup
        /// in AdventureMode.UpdateVserAttr later reads PAdventureInfo from it.
        /// </summary>
        void OpenPoints(PCustomDataType.PAdventureInfo info, int index)
        {
            com.game.module.test.Singleton<AdventureInfoView>.Instance.CurIndex = index;
            com.game.module.test.Singleton<AdventureInfoView>.Instance.PAdventureInfo = info;
            com.game.module.test.Singleton<AdventureInfoView>.Instance.OpenView();
        }
        /// <summary>
        /// Only sends the claim. The redraw and the reward popup come from AdventureMode.GetReward
        /// when the server replies.
        /// </summary>
        void OpenChest(PCustomDataType.PAdventureInfo info)
        {
            com.game.module.test.Singleton<AdventureMode>.Instance.ApplyAdventureReward(info.adventureId);
        }
    }
}
