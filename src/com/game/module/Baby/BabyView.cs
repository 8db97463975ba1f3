/*
 * Runs the baby panel: level and experience bar, remaining feed count, three priced feed buttons,
 * a grid of unclaimed level rewards and a rotatable pet model. When the panel opens it loads the
 * level table, draws BabyMode's current BabyInfo and starts loading the model. After that,
 * BabyMode's dataUpdatedWithParam events, with codes 1 to 4, refresh only the parts that changed.
 * A feed plays an animation right away, and two seconds later a coroutine sends the request
 * through BabyControl. The feedOn flag blocks new feeds while one is pending. Reward slots that
 * can be claimed send their level to BabyControl.GetReward.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using com.game.consts;
using com.game.module.test;
using com.game.vo;
using com.game.data;
using com.game.manager;
using Com.Game.Module.Trump;
using com.u3d.bases.display.character;
using com.game.utils;

namespace com.game.module.Baby
{
    class BabyView : BaseView<BabyView>
    {
        private UILabel labLvl;
        private UILabel labFeed;
        private UILabel labExp;
        private UISlider slExp;

        /// <summary>
        /// Level table keyed by level, filled when the view opens. UpdatedRewards takes its Count
        /// as the number of reward levels.
        /// </summary>
        private Dictionary<uint, object> babyLvlVos;

        private UIGrid grid;

        private Button btnXl;
        private Button btnXz;
        private Button btnWs;
        private UILabel labXl;
        private UILabel labXz;
        private UILabel labWs;

        private GameObject none;

        private SpinWithMouse modelSpin;
        private Button modelContianer;
        private PetDisplay petDisplay;
        /// <summary>
        /// Action state ids; one is picked at random each time the model is clicked.
        /// </summary>
        private int[] actionArr = new int[] { 3, 4, 5 };
        /// <summary>
        /// Recreated on every open, and read again in setModel for angle, scale and offset.
        /// </summary>
        private TrumpVo trumpModelVo;

        public override string url
        {
            get
            {
                return "UI/Baby/BabyView.assetbundle";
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
        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (go) =>
            {
                CloseView();
            };

            labLvl = FindInChild<UILabel>("level");
            labFeed = FindInChild<UILabel>("feed");
            labExp = FindInChild<UILabel>("exp/label");
            slExp = FindInChild<UISlider>("exp");

            grid = FindInChild<UIGrid>("items/Grid");
            // The scroll view resets its position every time the grid repositions, for example
            // after slots are shown or hidden.
            grid.onReposition = FindInChild<UIScrollView>("items").ResetPosition;

            btnXl = FindInChild<Button>("btn_xl");
            // Feed types 1 to 3 are also the SysLoveBabyRrainVo ids priced in CheckMoney and the
            // keys for the animation chosen in OnFeed.
            btnXl.onClick = (o) => { OnFeed(1); };
            btnXz = FindInChild<Button>("btn_xz");
            btnXz.onClick = (o) => { OnFeed(2); };
            btnWs = FindInChild<Button>("btn_ws");
            btnWs.onClick = (o) => { OnFeed(3); };
            labXl = FindInChild<UILabel>("btn_xl/value");
            labXz = FindInChild<UILabel>("btn_xz/value");
            labWs = FindInChild<UILabel>("btn_ws/value");

            none = FindChild("none");

            modelContianer = FindInChild<Button>("modelContianer");
            modelContianer.onClick = onModelClick;
            modelSpin = FindInChild<SpinWithMouse>("modelContianer");
        }

        /// <summary>
        /// Sends the feed request two seconds after the animation starts, then clears feedOn so
        /// another feed is accepted.
        /// </summary>
        IEnumerator _OnFeed(byte type)
        {
            yield return new WaitForSeconds(2f);
            Singleton<BabyControl>.Instance.Feed(type);
            feedOn = false;
        }

        /// <summary>
        /// True from a feed click until its delayed request has gone out.
        /// </summary>
        private bool feedOn = false;

        public void OnFeed(byte type)
        {
            // Clicks while a feed is pending are ignored, so no more than one request goes out per
            // two-second window.
            if (feedOn) return;
            feedOn = true;

            // Type 1 plays attack1, 2 plays rest1 and 3 plays rest2; any other value falls back to
            // attack1.
            string actionName = "attack1";
            if (type == 2)
                actionName = "rest1";
            else if (type == 3)
                actionName = "rest2";
            CoroutineManager.StartCoroutine(_OnFeed(type), true);

            petDisplay.Controller.ACTControler.SetImmediately(actionName);

        }

        protected override void HandleAfterOpenView()
        {
            // Must be loaded before DataUpdated, because UpdatedExp and UpdatedRewards both read
            // this table.
            babyLvlVos = BaseDataMgr.instance.GetDicByType<SysLoveBabyLvlVo>();
            DataUpdated(Singleton<BabyMode>.Instance.BabyInfo);

            // 加载模型
            trumpModelVo = TrumpLogic.CreateTrumpVo(203, 1, 0, 0);
            // Disposes any earlier model before creating a new one.
            loadTrumpModel();

        }

        private void CheckMoney(Proto.LoveBabyInfoMsg_77_6 info)
        {
            CheckMoney(btnXl, labXl, BaseDataMgr.instance.GetDataById<SysLoveBabyRrainVo>(1), info);
            CheckMoney(btnXz, labXz, BaseDataMgr.instance.GetDataById<SysLoveBabyRrainVo>(2), info);
            CheckMoney(btnWs, labWs, BaseDataMgr.instance.GetDataById<SysLoveBabyRrainVo>(3), info);
        }

        private void CheckMoney(Button btn, UILabel labValue, SysLoveBabyRrainVo vo, Proto.LoveBabyInfoMsg_77_6 info)
        {
            // A button is enabled only if the player has enough of the cost's money type and
            // feedTimes is still below maxFeedTimes. For example, with max 5 and 5 used, it stays
            // disabled even with enough money. Only the money check turns the price red.
            bool enough = MeVo.instance.GetMoneyByType((StoreShopConst.MoneyType)vo.type) >= vo.price;
            btn.isEnabled = enough && info.maxFeedTimes > info.feedTimes;
            labValue.color = enough ? ColorConst.Color2_color : ColorConst.RED_COLOR;
            labValue.text = vo.price.ToString();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<BabyMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<BabyMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        /// <summary>
        /// Code 1 carries full info, 2 a level and exp change, 3 the list of claimed reward levels
        /// and 4 the number of feeds used.
        /// </summary>
        void DataUpdatedWithParam(object sender, int code, object param)
        {
            switch (code)
            {
                case 1:
                    DataUpdated(param as Proto.LoveBabyInfoMsg_77_6);
                    break;

                case 2:
                    Proto.LoveUpdateBabyLevelMsg_77_7 level = param as Proto.LoveUpdateBabyLevelMsg_77_7;
                    UpdatedExp(level.level, level.exp);
                    // Rewards are redrawn on a level change because the level decides which slots
                    // are grayed and which can be clicked.
                    UpdatedRewards(Singleton<BabyMode>.Instance.BabyInfo.awardLevels);
                    break;
                case 3:
                    List<byte> awards = param as List<byte>;
                    UpdatedRewards(awards);
                    break;
                case 4:
                    UpdatedFeedTimes((byte)param);
                    break;
            }
        }

        private void UpdatedFeedTimes(byte times)
        {
            // Shows the feeds left, for example max 5 with 2 used shows "3". Button states are
            // then checked again because the feed limit may now be reached.
            labFeed.text = (Singleton<BabyMode>.Instance.BabyInfo.maxFeedTimes - times).ToString();
            CheckMoney(Singleton<BabyMode>.Instance.BabyInfo);
        }

        private void UpdatedExp(byte level, uint exp)
        {
            SysLoveBabyLvlVo vo = null;
            // The bar measures against the next level's exp requirement. Level 3 with exp 40 and a
            // level 4 requirement of 100 gives a value of 0.4 and the label "40/100". With no
            // next-level entry the bar is full and only the raw exp is shown.
            uint nextLvl = level + 1u;
            if (babyLvlVos.ContainsKey(nextLvl))
            {
                vo = babyLvlVos[nextLvl] as SysLoveBabyLvlVo;
            }

            labLvl.text = "Lv." + level;
            slExp.value = vo == null ? 1f : (float)exp / (float)vo.exp;
            labExp.text = vo == null ? exp.ToString() : (exp + "/" + vo.exp);
        }

        private void DataUpdated(Proto.LoveBabyInfoMsg_77_6 info)
        {
            UpdatedExp(info.level, info.exp);
            UpdatedFeedTimes(info.feedTimes);
            UpdatedRewards(info.awardLevels);
        }

        private void UpdatedRewards(List<byte> awardLevels)
        {
            // The "none" object shows when every level reward is claimed, and then every slot in
            // the grid is hidden.
            none.SetActive(awardLevels.Count >= babyLvlVos.Count);

            // Slots are named by level number, and levels are assumed to run 1..Count. The first
            // slot found becomes the template, and missing slots are cloned from it with the same
            // scale.
            if (awardLevels.Count < babyLvlVos.Count)
            {
                GameObject item = null;
                for (byte lvl = 1; lvl <= babyLvlVos.Count; lvl++)
                {
                    Transform trans = grid.transform.Find(lvl.ToString());
                    if (item == null)
                        item = trans.gameObject;
                    if (trans == null)
                    {
                        trans = NGUITools.AddChild(grid.gameObject, item).transform;
                        trans.name = lvl.ToString();
                        trans.localScale = item.transform.localScale;
                    }

                    bool active = false;
                    // Only unclaimed levels stay visible. reward[0] is the item id and reward[1]
                    // the count.
                    if (!awardLevels.Contains(lvl))
                    {
                        active = true;
                        NGUITools.FindInChild<UILabel>(trans.gameObject, "level").text = "lv." + lvl;

                        ItemContainer ic = NGUITools.AddMissingComponent<ItemContainer>(trans.gameObject).initContainer();
                        SysLoveBabyLvlVo vo = babyLvlVos[lvl] as SysLoveBabyLvlVo;
                        ic.setGoods(vo.reward[0], 0, true);
                        ic.setItemCount(vo.reward[1], true);
                        ic.updateGoodsSprite();

                        // Levels above the baby's current level are grayed and cannot be clicked.
                        // Levels already reached get the glow effect and a click handler.
                        SetRewardEffect(ic, lvl > Singleton<BabyMode>.Instance.BabyInfo.level);
                    }
                    trans.gameObject.SetActive(active);
                }

                grid.Reposition();
            }
            else
            {
                // Every reward has been claimed, so every slot is hidden.
                foreach (Transform child in grid.transform)
                    child.gameObject.SetActive(false);
            }
        }

        private void OnClickReward(GameObject go)
        {
            // The slot's name is its level. The request is only sent once the baby has reached
            // that level.
            byte lvl = byte.Parse(go.name);
            if (lvl <= Singleton<BabyMode>.Instance.BabyInfo.level)
            {
                Singleton<BabyControl>.Instance.GetReward(lvl);
            }
        }


        #region model
        private void onModelClick(GameObject go)
        {
            // Acts only after the model has loaded, and plays one random action from actionArr.
            if (petDisplay != null && petDisplay.GoBase != null && trumpModelVo != null)
            {
                int index = UnityEngine.Random.Range(0, actionArr.Length);
                int action = actionArr[index];
                petDisplay.Controller.ACTControler.SetState(action);
            }
        }



        /// <summary>
        /// Puts the loaded model inside the clickable container and makes it the spin target at
        /// speed 3. Its vertical position is -60 plus the per-model offset, it turns to show_angle,
        /// and its scale is model_radio times the display scale. The pet's own collider is switched
        /// off, and the container's Button handles clicks.
        /// </summary>
        private void setModel()
        {
            modelSpin.target = petDisplay.GoBase.transform.GetChild(0);
            modelSpin.speed = 3;
            float displayScale = TrumpView.ModelDisplayScale(((TrumpVo)petDisplay.GetVo()).trumpId);
            petDisplay.GoBase.transform.parent = modelContianer.transform;

            int yOffSet = TrumpView.ModelDisplayYOffset(trumpModelVo.SysTrump.id);
            petDisplay.GoBase.transform.localPosition = new Vector3(0, -60 + yOffSet, 0);
            petDisplay.GoBase.transform.localRotation = Quaternion.Euler(petDisplay.GoBase.transform.localRotation.x, trumpModelVo.SysTrump.show_angle, petDisplay.GoBase.transform.localRotation.z);
            petDisplay.GoBase.transform.localScale = new Vector3(trumpModelVo.SysTrump.model_radio * displayScale, trumpModelVo.SysTrump.model_radio * displayScale, trumpModelVo.SysTrump.model_radio * displayScale);
            NGUITools.SetLayer(petDisplay.GoBase, LayerMask.NameToLayer("Mode"));
            petDisplay.BoxCollider.enabled = false;
        }

        private void loadTrumpModel()
        {
            if (petDisplay != null)
            {
                petDisplay.Dispose();
                petDisplay = null;
            }
            // The callback is set before CreatePet so that the finished load reaches
            // onTrumpModelLoadBack.
            trumpModelVo.ModelLoadCallBack = onTrumpModelLoadBack;
            petDisplay = PetDisplay.CreatePet(trumpModelVo);
        }

        private void onTrumpModelLoadBack(com.u3d.bases.display.BaseDisplay go)
        {
            petDisplay = (PetDisplay)go;
            // If the view was closed before loading finished, the model is disposed instead of
            // attached.
            if (!IsOpened)
            {
                go.Dispose();
                return;
            }
            setModel();
        }
        #endregion

        /// <summary>
        /// Grays the icon and level tag and shows or hides a child named r_effect. If that child is
        /// missing and needed, the effect prefab loads asynchronously. The callback checks for
        /// r_effect again so an overlapping load does not add a second copy.
        /// </summary>
        private void SetRewardEffect(ItemContainer ic, bool isGray)
        {
            if (ic == null)
            {
                return;
            }
            UInt16 id = UInt16.Parse(ic.name);

            bool showEffect = !isGray;
            if (ic.spriteIcon != null)
            {

                ic.spriteIcon.IsGray = isGray;
            }
            if (ic.spriteLevelTag != null)
            {
                ic.spriteLevelTag.IsGray = isGray;
            }

            GameObject eff = NGUITools.FindChild(ic.gameObject, "r_effect");
            if (eff != null)
            {
                eff.SetActive(showEffect);
            }
            else if (showEffect)
            {
                string effUrl = UrlUtils.GetUIEffectUrl("30054");

                AssetManager.Instance.LoadAsset<GameObject>(effUrl, (effectPrefab) =>
                {
                    eff = NGUITools.FindChild(ic.gameObject, "r_effect");
                    if (eff != null)
                    {
                        eff.SetActive(showEffect);
                    }
                    else if (effectPrefab != null)
                    {
                        eff = GameObject.Instantiate(effectPrefab) as GameObject;
                        com.game.module.effect.CommonEffectControler.DoGameObject(eff, effUrl);

                        // The effect is kept inactive while it is reparented and placed, keeping
                        // its own prefab scale, then switched on. It is named r_effect so later
                        // calls find it.
                        eff.SetActive(false);
                        Vector3 scale = eff.transform.localScale;
                        eff.transform.parent = ic.transform;
                        eff.transform.localPosition = Vector3.zero;
                        eff.transform.localScale = scale;
                        eff.transform.localEulerAngles = Vector3.zero;
                        eff.SetActive(true);
                        eff.name = "r_effect";
                    }
                }, null, true, true, false);

            }
            // Only slots that are not grayed get a click handler.
            if (showEffect)
            {
                ic.onClick = OnClickReward;
            }
            else
            {
                ic.onClick = null;
            }
        }
    }
}
