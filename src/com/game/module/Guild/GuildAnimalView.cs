/*
 * Shows the guild animal's level, experience bar and three feeding options beside the player's own
 * role model, which rides a mount picked by the animal's level config. Opening the view runs
 * UpdateInfo. When GuildMode holds no animal info yet, UpdateInfo requests it and shows the
 * waiting view, and the UPDATE_GUILD_ANIMAL_INFO event runs UpdateInfo again. The role model loads
 * asynchronously from Init. Both LoadRoleCallBack and UpdateInfo call ShowMount, which acts only
 * once the model and the level config both exist, so the mount appears whichever finishes last.
 */
using Com.Game.Module.Role;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.Public.Rules;
using com.game.vo;
using Proto;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Module.Guild
{
    public class GuildAnimalView : com.game.module.test.BaseView<GuildAnimalView>
    {
        private UISlider expSlider;
        private UILabel labExpPercent;
        private UILabel labLevel;

        private GameObject modelPoint;
        private List<GameObject> feedObjs;//0,1,2对应食物1，2，3

        public RoleDisplay RoleModel;

        /// <summary>
        /// Latest animal state from GuildMode and the config row for its level; UpdateInfo sets
        /// both, and ShowMount and the feed buttons read them.
        /// </summary>
        private GuildAnimalMsg_31_63 animalInfo;
        private SysGuildAnimalVo animalConfig;

        public override com.game.module.test.ViewLayer layerType
        {
            get
            {
                return com.game.module.test.ViewLayer.MiddleLayer;
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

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
                return "UI/Guild/GuildAnimalView.assetbundle";
            }
        }

        public override int panelID
        {
            get
            {
                return 215;
            }
        }

        public GuildAnimalView()
        {
        }

        protected override void Init()
        {
            Button ruleButton = base.FindInChild<Button>("rule");
            ruleButton.onClick = new UIWidgetContainer.VoidDelegate(delegate (GameObject e)
            {
                RulesView.instance.ShowWindow(this.panelID, null);
            });
            Button closeButton = base.FindInChild<Button>("btn_close");
            closeButton.onClick = new UIWidgetContainer.VoidDelegate(delegate (GameObject e)
            {
                this.CloseView();
            });
            this.expSlider = base.FindInChild<UISlider>("exp");
            this.labExpPercent = base.FindInChild<UILabel>("exp/label");
            this.labLevel = base.FindInChild<UILabel>("exp/propvalue");
            // The role model is parented under this bg child when it loads.
            this.modelPoint = base.FindChild("bg");
            this.feedObjs = new List<GameObject>();
            // Children feed/1 to feed/3 go to indices 0 to 2; FeedFun later reads the feed type
            // back from these names.
            for (int i = 1; i <= 3; i++)
            {
                GameObject feedObj = base.FindChild("feed/" + i);
                this.feedObjs.Add(feedObj);
            }
            this.loadRoleModel();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated += new DataUpateHandler(this.dataUpdate);
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated -= new DataUpateHandler(this.dataUpdate);
        }

        private void dataUpdate(object sender, int code)
        {
            if (code == Singleton<GuildMode>.Instance.UPDATE_GUILD_ANIMAL_INFO)
            {
                this.UpdateInfo();
            }
        }

        public override void Clear()
        {
            base.Clear();
            // Disposing the model and nulling the field lets loadRoleModel build a fresh model
            // rather than reuse a disposed one.
            if (this.RoleModel != null)
            {
                this.RoleModel.Dispose();
                this.RoleModel = null;
            }
        }
        private void loadRoleModel()
        {
            // A model is created only when none exists or its base object is gone;
            // LoadRoleCallBack receives the loaded object.
            if (this.RoleModel == null || this.RoleModel.GoBase == null)
            {
                this.RoleModel = new RoleDisplay();
                this.RoleModel.CreateRole(MeVo.instance.job, 0u, 0, 0u, 0, 0u, 0, this.LoadRoleCallBack, 1);
            }
        }
        public void LoadRoleCallBack(GameObject go)
        {
            // If the view closed before loading finished, the loaded object is destroyed and
            // nothing is placed.
            if (!this.IsOpened && go != null)
            {
                UnityEngine.Object.Destroy(go);
                return;
            }
            if (this.RoleModel != null && this.RoleModel.GoBase != null)
            {
                this.RoleModel.GoBase.transform.parent = this.modelPoint.transform;
                NGUITools.SetActive(this.RoleModel.GoBase, true);
                this.RoleModel.GoBase.transform.localPosition = Vector3.zero;
                // The model is rotated 270 degrees about the up axis, then the clothing collider
                // and every clothing child are switched off.
                this.RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(270f, Vector3.up);
                this.RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
                for (int i = 0; i < this.RoleModel.GoCloth.transform.childCount; i++)
                {
                    this.RoleModel.GoCloth.transform.GetChild(i).gameObject.SetActive(false);
                }
                // Applies the mount now if UpdateInfo has already set animalConfig; otherwise
                // UpdateInfo applies it later.
                this.ShowMount();
            }
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            this.UpdateInfo();
        }

        private void UpdateInfo()
        {
            this.animalInfo = Singleton<GuildMode>.Instance.GuildAnimalInfo;
            if (this.animalInfo == null)
            {
                // No data yet: request it through GuildMode and show the waiting view; the
                // UPDATE_GUILD_ANIMAL_INFO event then calls UpdateInfo again.
                Singleton<GuildMode>.Instance.GetGuildAnimalInfo();
                Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView();
                return;
            }
            this.animalConfig = BaseDataMgr.instance.GetDataById<SysGuildAnimalVo>(this.animalInfo.lvl);
            this.labLevel.text = string.Format("Lv.{0}", this.animalInfo.lvl);
            // The progress text shows exp over the level's exp only when a config row exists for
            // the next level; otherwise it shows the GuildAnimalView_100 word.
            if (BaseDataMgr.instance.GetDataById<SysGuildAnimalVo>(this.animalInfo.lvl + 1u) != null)
            {
                this.labExpPercent.text = string.Format("{0}/{1}", this.animalInfo.exp, this.animalConfig.exp);
            }
            else
            {
                this.labExpPercent.text = LanguageManager.GetWord("GuildAnimalView_100");
            }
            // Multiplying by 1f forces float division: exp 30 of a level needing 120 puts the bar
            // at 0.25.
            this.expSlider.value = this.animalInfo.exp * 1f / this.animalConfig.exp;
            // Each option takes its contribution, blessing and cost from the same index;
            // cost[i][0] is the money type and cost[i][1] the amount. Only the second option asks
            // for confirmation.
            this.UpdateFeedItem(this.feedObjs[0], LanguageManager.GetWord("GuildAnimalView_200"), this.animalConfig.contribut[0], this.animalConfig.bless[0], this.animalConfig.cost[0][0], this.animalConfig.cost[0][1], false);
            this.UpdateFeedItem(this.feedObjs[1], LanguageManager.GetWord("GuildAnimalView_300"), this.animalConfig.contribut[1], this.animalConfig.bless[1], this.animalConfig.cost[1][0], this.animalConfig.cost[1][1], true);
            this.UpdateFeedItem(this.feedObjs[2], LanguageManager.GetWord("GuildAnimalView_400"), this.animalConfig.contribut[2], this.animalConfig.bless[2], this.animalConfig.cost[2][0], this.animalConfig.cost[2][1], false);
            this.ShowMount();
        }
        private void ShowMount()
        {
            if (this.RoleModel != null && this.RoleModel.GoCloth != null && this.animalConfig != null)
            {
                // model_radio is a percentage scale on all three axes: 150 gives 1.5.
                this.RoleModel.GoBase.transform.localScale = new Vector3((float)this.animalConfig.model_radio / 100f, (float)this.animalConfig.model_radio / 100f, (float)this.animalConfig.model_radio / 100f);
                this.RoleModel.ChangeMount(this.animalConfig.mount_id, (byte)this.animalConfig.mount_stage, 0u, 0u);
            }
        }
        private void UpdateFeedItem(GameObject item, string name, uint contri, uint gray, uint costType, uint costValue, bool isAlert = false)
        {
            NGUITools.FindInChild<UILabel>(item, "name").text = name;
            NGUITools.FindInChild<UILabel>(item, "contribute").text = string.Format(LanguageManager.GetWord("GuildAnimalView_500"), contri);
            NGUITools.FindInChild<UILabel>(item, "zhufu").text = string.Format(LanguageManager.GetWord("GuildAnimalView_600"), gray);
            NGUITools.FindInChild<UILabel>(item, "btn_learn/label").text = costValue.ToString();
            NGUITools.FindInChild<UISprite>(item, "btn_learn/icon").spriteName = StoreShopConst.getMoneyIconByMoneyType((StoreShopConst.MoneyType)costType);
            Button learnButton = NGUITools.FindInChild<Button>(item, "btn_learn");
            // Any nonzero isFeed disables all three buttons.
            learnButton.isEnabled = (this.animalInfo.isFeed == 0);
            // onClick is replaced, not added to, on each refresh, so handlers do not pile up; each
            // button captures its own isAlert.
            learnButton.onClick = new UIWidgetContainer.VoidDelegate(delegate (GameObject go)
            {
                if (isAlert)
                {
                    ConfirmMgr.Instance.ShowCommonAlert2(LanguageManager.GetWord("GuildAnimalView_900"), "GuildFeed", new ClickCallback(delegate
                    {
                        this.FeedFun(go);
                    }), string.Empty, null, string.Empty, null);
                }
                else
                {
                    this.FeedFun(go);
                }
            });
        }
        private void FeedFun(GameObject go)
        {
            // go is the btn_learn object passed to the click handler, so its parent is the feed
            // item and that item's name ('1' to '3') becomes the feed type; byte.Parse throws if
            // the name is not a number.
            byte feedType = byte.Parse(go.transform.parent.transform.name);
            string vipText = string.Empty;
            int vipNeeded = 0;
            // Feed type 1 has no VIP requirement, since vipNeeded stays 0; types 2 and 3 need the lowest
            // VIP grade returned for keys 33 and 34.
            if (feedType == 2)
            {
                vipNeeded = BaseDataMgr.instance.GetVIPLowestGrade(33);
                vipText = string.Format(LanguageManager.GetWord("GuildAnimalView_700"), vipNeeded);
            }
            else if (feedType == 3)
            {
                vipNeeded = BaseDataMgr.instance.GetVIPLowestGrade(34);
                vipText = string.Format(LanguageManager.GetWord("GuildAnimalView_800"), vipNeeded);
            }
            if (MeVo.instance.vip < vipNeeded)
            {
                MessageManager.ShowError(vipText);
                return;
            }
            // The feed request goes to GuildMode, and the waiting view is shown while it is
            // pending.
            Singleton<GuildMode>.Instance.FeedGuildAnimal(feedType);
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView();
        }
    }

}
