/*
 * Shows the popup that follows a state level rise. Init finds the labels, the close mask and two
 * reward slots, then starts loading a background particle effect that is attached once the load
 * finishes. HandleAfterOpenView fills the window from the level record named by
 * StateLevelModel.stateLevelId. It sets the title text, the reward title badge with its power
 * value, and two reward items with their counts. Clicking the mask closes the view.
 */
namespace Assets.Scripts.com.game.module.StateLevel.Up
{
    using global::com.game.consts;
    using global::com.game.data;
    using global::com.game.manager;
    using global::com.game.module.effect;
    using global::com.game.module.test;
    using global::com.game.sound;
    using global::com.game.utils;
    using global::com.u3d.bases.display.character;
    using System;
    using UnityEngine;
    using global::com.game.module.hud;

    internal class StateLevelUpView : BaseView<StateLevelUpView>
    {
        private ItemContainer item1;
        private ItemContainer item2;
        private UILabel lblPower;
        private UILabel lblTtile;
        private Button mask;

        /// <summary>
        /// Runs when the effect asset finishes loading, which can be after the view is gone. In
        /// that case Unity's overloaded null check on gameObject skips all the work. The effect is
        /// parented under the view and every particle system's start size and start speed is
        /// multiplied by 1.2, so a size of 2 becomes 2.4. It is then moved to the TopUI layer.
        /// </summary>
        private void BgEffectCreatedCallback(GameObject effectPrefab)
        {
            if (this.gameObject != null)
            {
                GameObject bgEffect = NGUITools.AddChild(this.gameObject, effectPrefab);
                CommonEffectControler.DoGameObject(bgEffect, UrlUtils.GetUIEffectUrl("30017"));
                bgEffect.transform.localPosition = new Vector3(-12.5f, 200f);
                ParticleSystem[] particleSystems = bgEffect.GetComponentsInChildren<ParticleSystem>(true);
                int index = 0;
                int length = particleSystems.Length;
                while (index < length)
                {
                    ParticleSystem system = particleSystems[index];
                    system.startSize *= 1.2f;
                    system.startSpeed *= 1.2f;
                    index++;
                }
                NGUITools.SetLayer(bgEffect, LayerMask.NameToLayer("TopUI"));
            }
        }

        public override void CloseView()
        {
            base.CloseView();
        }

        protected override void HandleAfterOpenView()
        {
            SoundMgr.Instance.PlayUIAudio("3017", 0f, false);
            Singleton<StateLevelModel>.Instance.needOpenUpView = false;
            NGUITools.SetLayer(this.mask.gameObject, LayerMask.NameToLayer("Viewport"));
            uint id = Singleton<StateLevelModel>.Instance.stateLevelId;
            SysLevelVo levelVo = BaseDataMgr.instance.GetDataById<SysLevelVo>(id);
            // With no level record for stateLevelId, the labels and reward slots keep whatever
            // text and items they held before.
            if (levelVo != null)
            {
                this.lblTtile.text = string.Format(LanguageManager.GetWord("StateLevelUpView_100"), new object[] { levelVo.lvl_name });
                SysTitleVo titleVo = BaseDataMgr.instance.GetDataById<SysTitleVo>((uint) levelVo.reward_title);
                // The title block is optional. Without a matching title record no badge is added
                // and lblPower keeps its previous text, but the reward items below are still
                // filled.
                if (titleVo != null)
                {
                    GameObject parent = HudView.Instance.AddTitleUI(this.FindInChild<Transform>("window/body/info/title").gameObject);
                    parent.transform.localPosition = new Vector3(92f, -22f, 0f);
                    PlayerDisplay.SetTitleInfo(parent, (uint) titleVo.id, 0);
                    this.lblPower.text = titleVo.capacity.ToString();
                }
                // reward_item is read as a flat list of id,count pairs: [0]/[1] feed item1 and
                // [2]/[3] feed item2. It needs at least four entries, and both ids must exist in
                // the item table, because firstItemVo and secondItemVo are used without null checks.
                int[] rewardItems = StringUtils.GetArrayStringToInt(levelVo.reward_item);
                SysItemVo firstItemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(Convert.ToUInt32(rewardItems[0]));
                this.item1.setGoods((uint) firstItemVo.id, 0, true);
                this.item1.setItemCount((uint) rewardItems[1], true, false);
                this.item1.updateGoodsSprite();
                SysItemVo secondItemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(Convert.ToUInt32(rewardItems[2]));
                this.item2.setGoods((uint) secondItemVo.id, 0, true);
                this.item2.setItemCount((uint) rewardItems[3], true, false);
                this.item2.updateGoodsSprite();
                // Turning the root off and on again makes Unity call OnDisable and OnEnable on its
                // active components after every label and slot above has its new content.
                this.gameObject.SetActive(false);
                this.gameObject.SetActive(true);
            }
        }

        protected override void Init()
        {
            // The mask button closes the view through the same CloseView path as any other close.
            this.mask = base.FindInChild<Button>("mask");
            this.mask.onClick = delegate (GameObject go) {
                this.CloseView();
            };
            this.lblTtile = base.FindInChild<UILabel>("window/body/info/txt_title");
            this.lblPower = base.FindInChild<UILabel>("window/body/info/zhanli");
            // ItemContainer is added at runtime to both reward slot objects and initialised here,
            // before HandleAfterOpenView fills them.
            this.item1 = base.FindInChild<Transform>("window/body/reward/1").gameObject.AddComponent<ItemContainer>().initContainer();
            this.item2 = base.FindInChild<Transform>("window/body/reward/2").gameObject.AddComponent<ItemContainer>().initContainer();
            // The load is asynchronous. BgEffectCreatedCallback attaches the effect when it
            // completes, so the effect can appear after the window has already opened.
            AssetManager.Instance.LoadAsset<GameObject>(UrlUtils.GetUIEffectUrl("30017"), new LoadAssetFinish<GameObject>(this.BgEffectCreatedCallback), null, true, true, false);
        }

        private void SetMode(GameObject modelPrefab)
        {
            GameObject bustObject = NGUITools.FindChild(base.gameObject, "window/NPC_bust");
            GameObject model = UnityEngine.Object.Instantiate<GameObject>(modelPrefab);
            model.transform.parent = bustObject.transform;
            model.transform.localPosition = new Vector3(-6f, -254f, 0f);
            model.transform.localScale = new Vector3(125f, 125f, 0f);
            NGUITools.SetLayer(bustObject.gameObject, LayerMask.NameToLayer("TopUI"));
        }

        public override string url
        {
            get
            {
                return "UI/StateLevel_Up/StateLevelUpView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }

        public override ShowTweenType isShowTween
        {
            get
            {
                return ShowTweenType.SCALE;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }
    }
}
