/*
 * Runs the guard challenge entry screen: three teammate slots with 3D role models, three fixed
 * monster models, a remaining-attempts label and a sweep panel. Init looks up widgets and starts
 * the monster model loads. HandleAfterOpenView fills the teammates, attempts and sweep panel from
 * the GuardMode singleton, asks it for fresh data and loads a background effect. GuardMode holds
 * the selected teammates and counters, and its dataUpdated event refreshes the screen and turns
 * sweep rewards into a new-items alert. Slot clicks open GuardSelectView, which writes the choice
 * back through SelectRole.
 */
using System.Collections.Generic;
using com.game;
using com.game.consts;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.Public.Rules;
using com.game.manager;
using com.game.module.test;
using Com.Game.Module.CommonNewItemsAlert;
using Com.Game.Module.Copy;

using com.game.module.effect;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using Com.Game.Module.Waiting;
using com.game.utils;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.u3d.bases.controller;
using PCustomDataType;
using UnityEngine;
using System;
namespace Com.Game.Module.GuardShengZong
{
    public class GuardMainView : BaseView<GuardMainView>
    {
        private Button btnClose;
        private Button btnBegin;
        /// <summary>
        /// The four boss-slot lists are filled in Init in the order boss1, boss2, boss3, so index i
        /// in each list refers to the same slot.
        /// </summary>
        private List<GameObject> monsterBg;
        private List<UISprite> numImages;
        private List<UISprite> tzImages;
        private List<UILabel> roleNames;
        private UILabel timeInfo;
        private GameObject effectBg;
        private GameObject txtRule;
        private List<UILabel> teammateNames;
        private List<GameObject> teammateTips;
        private List<UISprite> teammateHeads;
        private List<Button> teammateButtons;
        /// <summary>
        /// The three arrays line up by index: monsterRotations[i] is the yaw for monsterIds[i], and
        /// playerRotations[i] is the yaw for teammate slot i.
        /// </summary>
        private uint[] monsterIds = new uint[] { 710003, 710002, 710001 };
        private float[] monsterRotations = new float[] { 45f, -45f, 225f };
        private float[] playerRotations = new float[] { 225f, 135f, 45f };

        /// <summary>
        /// Each array has one entry per slot. A null entry means no model exists, and ShowModel and
        /// UpdateTeammate both check for that.
        /// </summary>
        private RoleDisplay[] RoleModels;
        private BaseDisplay[] MonsterModels;
        /// <summary>
        /// Counts the monster load callbacks that have arrived, so each loaded model takes the next
        /// free monsterBg slot in arrival order.
        /// </summary>
        private int monsterIndex;
        private GameObject sweep;
        private GameObject sweepTip;
        private UISprite sweepBg;
        private Button btnSweep;
        private UILabel sweepInfo;
        /// <summary>
        /// This is set only after the async effect load has finished, so it stays null until then
        /// and ShowModel skips it.
        /// </summary>
        private GameObject effectObj;
        public override string url
        {
            get { return "UI/GuardShengZong/GuardMainView.assetbundle"; }
        }
        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }
        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }

        /// <summary>
        /// Returning true means the view's objects are torn down on close. This is why the async
        /// callbacks below check for a missing gameObject before they touch the view.
        /// </summary>
        public override bool isDestroy
        {
            get { return true; }
        }

        public override int panelID
        {
            get
            {
                return 47;
            }
        }
        protected override void Init()
        {

            btnClose = FindInChild<Button>("all/btn_close");
            btnClose.onClick = CloseOnClick;
            btnBegin = FindInChild<Button>("all/btn_kaisi");
            btnBegin.onClick = BeginOnClick;
            timeInfo = FindInChild<UILabel>("all/time");


            effectBg = FindChild("all/guard/Shd");
            txtRule = FindChild("all/rule");

            sweep = FindChild("all/teammates/sweep");
            sweepTip = FindChild("all/teammates/sweeptip");
            btnSweep = FindInChild<Button>("all/teammates/sweep/btn_sweep");
            sweepInfo = FindInChild<UILabel>("all/teammates/sweep/info");
            sweepBg = FindInChild<UISprite>("all/teammates/sweep/sweepbg");
            // The sweep cost icon uses goods 100002 from the CommonIcon atlas, the same item
            // SweepOnClick counts in the bag.
            sweepBg.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            sweepBg.spriteName = 100002u.ToString();
            sweepBg.SetDimensions(32, 28);
            btnSweep.onClick = SweepOnClick;
            monsterBg = new List<GameObject>();
            numImages = new List<UISprite>();
            tzImages = new List<UISprite>();
            roleNames = new List<UILabel>();
            teammateNames = new List<UILabel>();
            teammateTips = new List<GameObject>();
            teammateHeads = new List<UISprite>();
            teammateButtons = new List<Button>();
            RoleModels = new RoleDisplay[3];
            MonsterModels = new BaseDisplay[3];

            // Boss slot objects are named from 1 to 3, so the loop runs 1..3 while the lists it
            // fills are indexed from 0.
            for (int i = 1; i <= 3; i++)
            {
                GameObject bossGo = FindChild("all/boss" + i);
                monsterBg.Add(bossGo.FindChild("bossBg"));
                numImages.Add(bossGo.FindInChild<UISprite>("num"));
                tzImages.Add(bossGo.FindInChild<UISprite>("tz"));
                roleNames.Add(bossGo.FindInChild<UILabel>("name"));
            }

            for (int i = 1; i <= 3; i++)
            {
                GameObject itemGo = FindChild("all/teammates/item" + i);
                UISprite headSprite = itemGo.FindInChild<UISprite>("button/touxiang");
                teammateHeads.Add(headSprite);
                headSprite.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                teammateNames.Add(itemGo.FindInChild<UILabel>("line/name"));
                teammateTips.Add(itemGo.FindChild("tip"));
                Button btnButton = itemGo.FindInChild<Button>("button");
                btnButton.onClick = TeammateOnClick;
                teammateButtons.Add(btnButton);
            }

            // This is reset before any monster load starts, because LoadMonsterCallback advances
            // it once per loaded model.
            monsterIndex = 0;
            for (int i = 0; i < monsterIds.Length; i++)
            {
                MonsterVo monsterVo = new MonsterVo();
                monsterVo.Type = 400;
                monsterVo.monsterId = monsterIds[i];
                monsterVo.Name = "monster";
                monsterVo.NoAi = true;
                monsterVo.CurHp = 100000;
                // radio and rotation are fresh locals in each pass, so each lambda keeps its own
                // copy of that pass's values.
                int radio = 45;
                float rotation = monsterRotations[i];
                // The model loads asynchronously, and placement happens in LoadMonsterCallback
                // when the callback fires.
                monsterVo.ModelLoadCallBack = (BaseDisplay dp) => { LoadMonsterCallback(dp, radio, rotation); };
                BaseDisplay monster = MonsterDisplay.CreateMonster(monsterVo);
                // The display is stored at once, before it finishes loading, so ShowModel can
                // toggle it later.
                MonsterModels[i] = monster;
            }

            // The rule text click opens the rules window and hides every 3D model and the effect.
            // The rules window's close callback shows them again.
            txtRule.FindInChild<UIWidgetContainer>(string.Empty).onClick = (go) =>
            {
                RulesView.instance.ShowWindow(panelID, () =>
                {
                    ShowModel(true);
                });
                ShowModel(false);
            };
        }
        /// <summary>
        /// Refreshes the screen from the data GuardMode already holds, then asks for fresh guard
        /// info. Teammate info is requested only when curPage is 0.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            UpdateTeammates();
            UpdateGuardInfo();
            UpdateSweepInfo();
            Singleton<GuardMode>.Instance.ApplyGuradInfo();
            if (Singleton<GuardMode>.Instance.curPage == 0)
            {
                Singleton<GuardMode>.Instance.ApplyTeammateInfo();
            }
            // Any effect left over from an earlier open is destroyed first, so reopening does not
            // stack a second instance under effectBg.
            GameObject oldEffectPrefab = NGUITools.FindChild(effectBg, "effect");
            if (oldEffectPrefab != null)
            {
                GameObject.Destroy(oldEffectPrefab);
            }
            effectObj = null;
            string url = UrlUtils.GetMainEffectUrl("20032");
            com.game.manager.AssetManager.Instance.LoadAsset<GameObject>(url,
            (GameObject effectPrefab) =>
            {
            	if (effectPrefab != null)
            	{
                    // Guard against the view being torn down while the effect was still loading.
                    if(effectBg==null||gameObject==null)
                    {
                        return;
                    }
            		GameObject effect = GameObject.Instantiate<GameObject>(effectPrefab);
                    CommonEffectControler.DoGameObject(effect, url);
            		effect.SetActive(false);
            		effect.name = "effect";
            		Vector3 originScale = effect.transform.localScale;
            		effect.transform.parent = effectBg.transform;
            		effect.transform.localPosition = Vector3.zero;
            		// The effect is scaled to 0.1. Transform scale does not resize particle size
            		// or speed, so the loop below multiplies them by the same factor. A startSize
            		// of 2 becomes 0.2.
            		effect.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
            		effect.transform.localEulerAngles = Vector3.zero;
            		effect.SetActive(true);
            		NGUITools.SetLayer(effect, LayerMask.NameToLayer("Viewport"));
            		Vector3 dScale = effect.transform.localScale;
            		ParticleSystem[] particles = effect.GetComponentsInChildren<ParticleSystem>(true);
            		foreach (ParticleSystem ef in particles)
            		{
            			ef.startSize *= dScale.x;
            			ef.startSpeed *= dScale.x;
            		}
                    effectObj = effect;
            		// If the teammate selection view is open over this one, the effect stays
            		// hidden so it does not draw through that view.
            		if(Singleton<GuardSelectView>.Instance.gameObject != null && Singleton<GuardSelectView>.Instance.gameObject.activeInHierarchy)
            		{
            			effectObj.SetActive(false);
            		}
            	}
            }, null, true, true, false);
        }

        /// <summary>
        /// The sweep panel appears only at level 48 or above. Otherwise a tip is shown instead.
        /// </summary>
        private void UpdateSweepInfo()
        {
            if (MeVo.instance.Level >= 48)
            {
                sweep.SetActive(true);
                sweepTip.SetActive(false);
                int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100002u);
                // The requirement is 10 of goods 100002. Below that the count is shown in red, for
                // example "4/10", and from 10 up it is shown in green.
                if (count < 10)
                {
                    sweepInfo.text = LanguageManager.GetWord("GuardMainView_400") + ColorUtils.GetColorText("[ff0000]", count + "/10");
                }
                else
                {
                    sweepInfo.text = LanguageManager.GetWord("GuardMainView_500") + ColorUtils.GetColorText("[279800]", count + "/10");
                }
            }
            else
            {
                sweep.SetActive(false);
                sweepTip.SetActive(true);
            }
        }
        /// <summary>
        /// Closing this view also closes the teammate selection view, so that view is not left open
        /// on its own.
        /// </summary>
        public override void CloseView()
        {
            base.CloseView();
            Singleton<GuardSelectView>.Instance.CloseView();
        }
        private void LoadMonsterCallback(BaseDisplay display, int radio, float rotation)
        {
            // The view may already be closed when the model finishes loading, so the display is
            // disposed instead of being attached.
            if (!IsOpened)
            {
                display.Dispose();
                return;
            }
            // The slot is picked by arrival order, not by the index in monsterIds.
            display.GoBase.transform.parent = monsterBg[monsterIndex++].transform;
            NGUITools.SetLayer(display.GoBase, LayerMask.NameToLayer("Mode"));
            display.GoBase.transform.localPosition = new Vector3(10, -40, 0);
            // Uniform scale is 60 × radio × 0.01. With radio 45 this gives 27 on each axis.
            display.GoBase.transform.localScale = new Vector3(60, 60, 60) * radio * 0.01f;
            display.GoBase.transform.localRotation = Quaternion.AngleAxis(rotation, Vector3.up);
            // The AI controller is removed so the model stays a static display.
            display.Controller.gameObject.RemoveComponent<MonsterAiController>();
        }

        /*刷新右侧队友列表*/
        private void UpdateTeammates()
        {
            for (int i = 0; i < 3; i++)
            {
                // selectTeammates must hold at least three entries. A null entry shows an empty
                // slot.
                UpdateTeammate(i, Singleton<GuardMode>.Instance.selectTeammates[i]);
            }
        }
        /*刷新右侧队友信息*/
        private void UpdateTeammate(int i, PDefendTeammate playerVo)
        {
            // For an empty slot the number image and tip are shown, the head and name are hidden,
            // and any earlier role model is disposed. The label then reads the empty-slot word
            // plus the slot number, so slot 0 shows it followed by 1.
            if (playerVo == null)
            {
                numImages[i].gameObject.SetActive(true);
                teammateNames[i].text = LanguageManager.GetWord("GuardMainView_100") + (i + 1);
                teammateTips[i].SetActive(true);
                teammateHeads[i].gameObject.SetActive(false);
                roleNames[i].gameObject.SetActive(false);
                if (RoleModels[i] != null)
                {
                    RoleModels[i].Dispose();
                    RoleModels[i] = null;
                }
            }
            else
            {
                numImages[i].gameObject.SetActive(false);
                roleNames[i].gameObject.SetActive(true);
                string playerVoName = playerVo.name;
                // The same name is written to both the right-side list label and the label under
                // the model.
                teammateNames[i].text = roleNames[i].text = playerVoName;
                teammateTips[i].SetActive(false);
                teammateHeads[i].gameObject.SetActive(true);
                teammateHeads[i].spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(playerVo.job);
                // Any existing model is disposed before the new one is built, so changing
                // teammates does not leave two models in one slot.
                if (RoleModels[i] != null)
                {
                    RoleModels[i].Dispose();
                    RoleModels[i] = null;
                }
                RoleModels[i] = new RoleDisplay();
                // The callback captures the parameter i. Each call to UpdateTeammate has its own
                // i, so the callback places the model in the right slot.
                RoleModels[i].CreateRole(playerVo.job, playerVo.weapon, playerVo.weaponStar, playerVo.fashion, playerVo.fashionStar, playerVo.wing, playerVo.wingAwakeLevel, (go) => LoadRoleCallBack(go, i) , 1);
                // The model is parented under the slot right away. LoadRoleCallBack sets the
                // parent again and applies position, rotation and scale once the model has loaded.
                RoleModels[i].GoBase.transform.parent = tzImages[i].gameObject.transform;
            }
        }

        /*更换模型*/
        public void LoadRoleCallBack(GameObject go, int index)
        {
            // This is called when the role model finishes loading. It depends on RoleModels[index]
            // still holding the display that started this load.
            RoleModels[index].GoBase.transform.parent = tzImages[index].gameObject.transform;
            NGUITools.SetActive(RoleModels[index].GoBase, true);
            RoleModels[index].GoBase.transform.localPosition = new Vector3(0, 20, 0);
            RoleModels[index].GoBase.transform.localRotation = Quaternion.AngleAxis(playerRotations[index], Vector3.up);
            RoleModels[index].GoBase.transform.localScale = new Vector3(55, 55, 55);
            RoleModels[index].GoCloth.GetComponent<ActionMgr>().CheckIsShowCityState(100, 1, true, 0);
            // The collider is turned off so the displayed model does not catch clicks meant for
            // the UI.
            RoleModels[index].GoCloth.GetComponent<BoxCollider>().enabled = false;
        }
        private void CloseOnClick(GameObject go)
        {
            CloseView();
        }
        /*确认扫荡*/
        private void ConfrimSweep()
        {
            // Sends the fast-fight request and shows a waiting view tied to the sweep button until
            // the reply comes. The reply arrives through UpdateGuardHandler with the sweep code.
            Singleton<CopyPointMode>.Instance.ApplyFastFight(40002u, 1);
            Singleton<WaitingView>.Instance.DelayOpenView(btnSweep);
        }
        /*点击扫荡按钮*/
        private void SweepOnClick(GameObject go)
        {
            // This gate uses the same level as the one UpdateSweepInfo uses to show the sweep
            // panel.
            if (MeVo.instance.Level < 48)
            {
                MessageManager.ShowError(LanguageManager.GetWord("GuardMainView_600"));
                return;
            }
            // With fewer than 10 sweep items, a confirmation dialog shows the diamond cost of the
            // missing ones, and the sweep only goes ahead if the player confirms.
            if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(100002u) < 10)
            {
                string name = BaseDataMgr.instance.getGoodsVo(100002u).name;
                float diam = BaseDataMgr.instance.GetSysPriceVos(1100u).diam[0];
                // The (int) cast applies to diam alone before the multiply. With diam 20.7 and 4
                // items in the bag, the cost is 20 × 6 = 120.
                int popDiam = (int)diam * (10 - Singleton<GoodsMode>.Instance.getGoodsCountInBag(100002u));
                ConfirmMgr.Instance.ShowCommonAlert2(string.Format(LanguageManager.GetWord("FastFightView_700"), name, popDiam), "DAMIN_SD", ConfrimSweep, LanguageManager.GetWord("ConfirmView.Ok"), null, LanguageManager.GetWord("ConfirmView.Cancel"), null);
            }
            else
            {
                ConfrimSweep();
            }
        }
        /*开战*/
        private void BeginOnClick(GameObject go)
        {
            // Nothing happens unless CheckEnterTime passes. When CheckNeedTips is true, the player
            // must confirm before the challenge request is sent.
            if (Singleton<GuardMode>.Instance.CheckEnterTime())
            {
                if (Singleton<GuardMode>.Instance.CheckNeedTips())
                {
                    ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("GuardMainView_200"), "OK_CANCEL", ConfirmBegin, NGUIText.Alignment.Automatic);
                }
                else
                {
                    ConfirmBegin();
                }
            }

        }
        private void ConfirmBegin()
        {
            Singleton<GuardMode>.Instance.ApplyStartChallenge();
        }
        /// <summary>
        /// GuardSelectView calls this to store the chosen teammate in GuardMode and redraw that one
        /// slot. Passing null clears the slot.
        /// </summary>
        public void SelectRole(int index, PDefendTeammate playInfo)
        {
            Singleton<GuardMode>.Instance.selectTeammates[index] = playInfo;
            UpdateTeammate(index, Singleton<GuardMode>.Instance.selectTeammates[index]);
        }
        private void TeammateOnClick(GameObject go)
        {
            if (!Singleton<GuardMode>.Instance.CheckEnterTime())
            {
                return;
            }
            // The loop leaves i at the index of the clicked button. If no button matches, i ends
            // at teammateButtons.Count and is passed on as it is.
            int i = 0;
            for (i = 0; i < teammateButtons.Count; i++)
            {
                if (go == teammateButtons[i].gameObject)
                {
                    break;
                }
            }
            Singleton<GuardSelectView>.Instance.OpenView(i);
        }
        /// <summary>
        /// Subscribes to GuardMode updates. CancelUpdateHandler removes the same handler, so the
        /// two must stay paired to avoid a leftover subscription.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<GuardMode>.Instance.dataUpdated += UpdateGuardHandler;
        }
        public override void CancelUpdateHandler()
        {
            Singleton<GuardMode>.Instance.dataUpdated -= UpdateGuardHandler;
        }
        /*掉落信息返回*/
        private void UpdateGuardHandler(object sender, int code)
        {
            // The copy-info code only refreshes the attempts label. The sweep code refreshes the
            // sweep panel and shows the rewards.
            if (code == Singleton<GuardMode>.Instance.UPDATE_GUARD_COPY_INFO)
            {
                UpdateGuardInfo();
            }
            else if (code == Singleton<GuardMode>.Instance.UPDATE_GUARD_SWEEP)
            {
                UpdateSweepInfo();
                // Every goods entry from each reward round and from extraReward is queued in the
                // alert, and addComplete then shows them together.
                if (Singleton<GuardMode>.Instance.SweepMsg != null)
                {
                    for (int i = 0; i < Singleton<GuardMode>.Instance.SweepMsg.reward.Count; i++)
                    {
                        for (int j = 0; j < Singleton<GuardMode>.Instance.SweepMsg.reward[i].goods.Count; j++)
                        {
                            Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(Singleton<GuardMode>.Instance.SweepMsg.reward[i].goods[j].key, Singleton<GuardMode>.Instance.SweepMsg.reward[i].goods[j].val);
                        }
                    }
                    for (int i = 0; i < Singleton<GuardMode>.Instance.SweepMsg.extraReward.Count; i++)
                    {
                        Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(Singleton<GuardMode>.Instance.SweepMsg.extraReward[i].key, Singleton<GuardMode>.Instance.SweepMsg.extraReward[i].val);
                    }
                    Singleton<CommonNewItemsAlertView>.Instance.addComplete(0);
                }
            }
           
        }
        private void UpdateGuardInfo()
        {
            // Shows useTime/maxTime in green after the label text, for example "2/5".
            timeInfo.text = LanguageManager.GetWord("GuardMainView_300") + ColorConst.GreenText(Singleton<GuardMode>.Instance.useTime + "/" + Singleton<GuardMode>.Instance.maxTime);
        }
        /// <summary>
        /// Toggles every model that has been created and the effect, if it has loaded. It returns
        /// early if called before Init has built the arrays.
        /// </summary>
        public void ShowModel(bool value)
        {
            if (RoleModels == null || MonsterModels == null)
            {
                return;
            }
            for (int i = 0; i < RoleModels.Length; i++)
            {
                if (RoleModels[i] != null)
                {
                    RoleModels[i].GoBase.SetActive(value);
                }
            }
            for (int i = 0; i < MonsterModels.Length; i++)
            {
                if (MonsterModels[i] != null)
                {
                    MonsterModels[i].GoBase.SetActive(value);
                }
            }
            if (effectObj != null)
            {
                effectObj.SetActive(value);
            }
        }
    }
}
